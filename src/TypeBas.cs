/// <summary>
/// An enum with no named values; its only value is the default, zero.
/// </summary>
public enum TypeBas { }
