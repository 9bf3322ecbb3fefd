/// <summary>
/// The first parameter type of UIInf.showNotePanel; it declares no members.
/// </summary>
public enum NOTE_FROM
{
}
