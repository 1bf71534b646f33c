// Stands in for 2D Toolkit's text mesh: keeps the text and colour; the mesh width is estimated
// from the number of characters (no font is read).
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField]
    private string _text = "";
    [SerializeField]
    private Color _color = new Color(1f, 1f, 1f, 1f);
    // Estimated width of one character in local units.
    [SerializeField]
    private float _charWidth = 0.3f;

    public string text
    {
        get { return _text; }
        set { _text = value; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        int length = str == null ? 0 : str.Length;
        return new Bounds(Vector3.zero, new Vector3(length * _charWidth, _charWidth * 2f, 0f));
    }
}
