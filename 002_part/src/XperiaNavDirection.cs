/// <summary>
/// The four pad directions that xperiaNavigationChanged reports to its listeners.
/// </summary>
public enum XperiaNavDirection { Left, Right, Up, Down }
