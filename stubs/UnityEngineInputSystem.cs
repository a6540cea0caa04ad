// Stand-in for Unity's Input System package (UnityEngine.InputSystem): no registry here serves it.
// Plain own code written from what the scripts, the example and the tests call; not Unity's.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        private readonly object value;

        public InputValue(object value)
        {
            this.value = value;
        }

        public T Get<T>() => (T)value;
    }

    public class InputAction
    {
        // Nada lo envia aqui: los scripts reciben mensajes; un contexto vacio no trae valor.
        public struct CallbackContext
        {
            public object control => null;

            public T ReadValue<T>() => default;
        }
    }

    public class PlayerInput : MonoBehaviour
    {
        public int playerIndex { get; internal set; }
    }

    public class PlayerInputManager : MonoBehaviour
    {
        private readonly List<PlayerInput> players = new List<PlayerInput>();

        public GameObject playerPrefab;

        public bool joiningEnabled { get; private set; }

        public void EnableJoining() => joiningEnabled = true;

        public void DisableJoining() => joiningEnabled = false;

        // Un dispositivo pide unirse: solo con joining activo; toma el menor playerIndex libre.
        public PlayerInput JoinPlayer()
        {
            if (!joiningEnabled)
            {
                return null;
            }
            PlayerInput player = Instantiate(playerPrefab).GetComponent<PlayerInput>();
            int index = 0;
            while (players.Exists(p => p.playerIndex == index))
            {
                index++;
            }
            player.playerIndex = index;
            players.Add(player);
            gameObject.SendMessage("OnPlayerJoined", player);
            return player;
        }

        // Solo del stand-in: el dispositivo del jugador se va.
        public void LeavePlayer(PlayerInput player)
        {
            players.Remove(player);
            gameObject.SendMessage("OnPlayerLeft", player);
            Destroy(player.gameObject);
        }
    }
}
