// Stands in for 2D Toolkit's sprite base: keeps the colour the scripts set. Nothing is drawn;
// the MeshRenderer beside it is there for `sprite.renderer`.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField]
    private Color _color = new Color(1f, 1f, 1f, 1f);

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public void SetSprite(int newSpriteId)
    {
    }
}
