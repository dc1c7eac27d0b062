/// <summary>
/// The record that TestToFix keeps as a field.
/// </summary>
public struct testStruct
{
}
