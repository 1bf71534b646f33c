// Stands in for 2D Toolkit's sprite: all it keeps comes from tk2dBaseSprite.
public class tk2dSprite : tk2dBaseSprite
{
}
