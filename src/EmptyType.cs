/// <summary>
/// An internal class that declares no members, so instances hold no state.
/// </summary>
internal class EmptyType
{
}
