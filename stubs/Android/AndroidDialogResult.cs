// Stands in for the Android plug-in's dialog answers.
public enum AndroidDialogResult
{
    YES,
    NO
}
