/// <summary>
/// Enumerates four element kinds: button, text field, text area and label.
/// </summary>
public enum AdminElementType
{
    BUTTON,
    TEXT_FIELD,
    TEXT_AREA,
    LABEL
}
