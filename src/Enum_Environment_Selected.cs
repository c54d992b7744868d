/// <summary>
/// Season choice, stored as an int in _DataManager.Environment_Selected.
/// </summary>
public enum Enum_Environment_Selected
{
	Summer,
	Winter
}
