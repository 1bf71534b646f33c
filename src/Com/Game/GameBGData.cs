/*
 * Pairs a background type with the Resources path of its prefab. GameBGDictionary searches these
 * pairs to choose what to load.
 */
namespace Assets.Scripts.Com.Game
{
    public class GameBGData
    {
        public GameBGType TypeBG;
        public string ResourcesPath;

        public GameBGData(GameBGType typeBG, string resourcesPath)
        {
            TypeBG = typeBG;
            ResourcesPath = resourcesPath;
        }
    }
}
