/*
 * Serializable pair of GameObjects, Active and Unactive, which Unity shows as one field group in
 * the Inspector.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    [Serializable]
    public class StarsObject
    {
        public GameObject Active;
        public GameObject Unactive;
    }
}
