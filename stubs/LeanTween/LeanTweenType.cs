// Stands in for LeanTween's ease types (only the ones the scripts use, and linear).
public enum LeanTweenType
{
    linear,
    easeOutBack,
    easeInBack
}
