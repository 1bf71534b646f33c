// Stands in for the Android plug-in's purchase states.
public enum GooglePurchaseState
{
    PURCHASED = 0
}
