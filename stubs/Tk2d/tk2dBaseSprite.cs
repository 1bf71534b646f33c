// Stands in for 2D Toolkit's sprite base: keeps the colour and the sprite id the scripts set.
// Nothing is drawn; the MeshRenderer beside it is there for `sprite.renderer`.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField]
    private Color _color = new Color(1f, 1f, 1f, 1f);
    [SerializeField]
    private int _spriteId;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public int spriteId
    {
        get { return _spriteId; }
        set { _spriteId = value; }
    }

    public void SetSprite(int newSpriteId)
    {
        _spriteId = newSpriteId;
    }
}
