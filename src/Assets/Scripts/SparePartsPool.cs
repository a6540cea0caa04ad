using UnityEngine;

public class SparePartsPool : MonoBehaviour
{
    [Header("SpareParts settings")]
    [SerializeField] private GameObject[] partsPrefabs;
    [SerializeField] private GameObject currentPart;
    [SerializeField] private GameObject spawnPoint;

    /// <summary>
    /// Genera una parte random en la escena en el punto de aparicion
    /// </summary>
    public void SetPartInScene()
    {
        // The integer Random.Range excludes its maximum, so any index from 0 to Length-1 can be
        // chosen. An empty array fails on the index.
        currentPart = Instantiate<GameObject>(partsPrefabs[Random.Range(0, partsPrefabs.Length)]);
        currentPart.transform.position = spawnPoint.transform.position;
    }
}
