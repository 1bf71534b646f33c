/*
 * Maps each background type to a prefab path and instantiates the chosen background under a
 * parent. The color settings of the loaded background are exposed through the static BGOptions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Com.Game
{
    public class GameBGDictionary : MonoBehaviour
    {
        private static List<GameBGData> _BGS = new List<GameBGData>()
        {
            new GameBGData(GameBGType.common, "Game/BGs/commonBG"),
            new GameBGData(GameBGType.bath, "Game/BGs/bathroomBG"),
            new GameBGData(GameBGType.cabinet, "Game/BGs/cabinetBG"),
            new GameBGData(GameBGType.laboratory, "Game/BGs/laboratoryBG"),

        };

        public static GameBGOptions BGOptions;

        /// <summary>
        /// An unknown type does nothing and leaves BGOptions unchanged. The prefab is placed at the
        /// parent's origin with unit local scale.
        /// </summary>
        public static void LoadBG(GameBGType bgType, Transform parent)
        {
            var currentBG = _BGS.FirstOrDefault(a => a.TypeBG == bgType);
            if (currentBG != null)
            {
                var gameBg = Instantiate(Resources.Load(currentBG.ResourcesPath)) as GameObject;
                gameBg.transform.parent = parent;
                gameBg.transform.localPosition = Vector3.zero;
                gameBg.transform.localScale = Vector3.one;
                BGOptions = gameBg.GetComponent<GameBGOptions>();
            }
        }
    }
}
