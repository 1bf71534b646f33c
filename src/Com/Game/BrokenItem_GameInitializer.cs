using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    /// <summary>
    /// On the item prefab: hands every broken part of the item to the game controller.
    /// </summary>
    public class BrokenItem_GameInitializer : MonoBehaviour
    {
        public void Initialize(GameController gameController)
        {
            GetComponentsInChildren<AbstractBrokenPart>().ToList().ForEach(gameController.AddGameBrokenPart);
        }
    }
}
