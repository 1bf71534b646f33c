/*
 * Exposes a public, inspector-editable list of prefab references on a game object.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditorParamsScript : MonoBehaviour
{
    public List<GameObject> _prefabs;
}
