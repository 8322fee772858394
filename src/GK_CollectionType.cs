/// <summary>
/// Two collection scopes, where GLOBAL has value 1 and FRIENDS 0.
/// </summary>
public enum GK_CollectionType { GLOBAL = 1, FRIENDS = 0 }
