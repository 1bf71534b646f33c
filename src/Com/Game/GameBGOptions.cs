/*
 * Holds per-background colors set in the inspector: the camera background color, plus a top panel
 * color and a panel color for each of three phases.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class GameBGOptions : MonoBehaviour
    {
        [SerializeField] public Color CameraSkyBoxColor;
        [SerializeField] public Color PanelTopPhaseOneColor;
        [SerializeField] public Color PanelTopPhaseTwoColor;
        [SerializeField] public Color PanelTopPhaseThreeColor;
        [SerializeField] public Color PanelPhaseOneColor;
        [SerializeField] public Color PanelPhaseTwoColor;
        [SerializeField] public Color PanelPhaseThreeColor;
    }
}
