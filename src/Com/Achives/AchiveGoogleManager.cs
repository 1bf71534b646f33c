/*
 * Declares a MonoBehaviour component that has no fields and no behaviour.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Achives
{
    public class AchiveGoogleManager : MonoBehaviour
    {
    }
}
