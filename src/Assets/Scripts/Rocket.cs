using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Rocket : MonoBehaviour
{
    public UnityAction<Teams> PartRepair;
    [SerializeField] private GameObject[] shipParts;

    [Header("Team settings")]
    [SerializeField] private Teams currentTeam;

    private int partsAmount;
    private void Awake()
    {
        //Desactivar partes del cohete
        for (int i = 0; i < shipParts.Length; i++)
        {
            // Ship parts start hidden and are shown one per delivery, in array order.
            shipParts[i].gameObject.SetActive(false);
        }        
    }

    //Al tener contacto con la parte de un cohete se activa esa parte de la nave y se destruye la generada. 
    private void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("SpareParts"))
        {
            // The score event fires before the delivered part is destroyed.
            PartRepair?.Invoke(currentTeam);
            Destroy(col.gameObject);

            // Deliveries after the last ship part still score but show nothing more.
            if(shipParts.Length > partsAmount)
            {
                shipParts[partsAmount].SetActive(true);
                partsAmount++;
            }
        }
    }   
}
