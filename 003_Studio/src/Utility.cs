/// <summary>
/// Takes a string path and returns a string.
/// </summary>
public delegate string PathFromGUIDDelegate(string path);
