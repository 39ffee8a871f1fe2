/// <summary>
/// An enumeration with a single member, jiaoju0.
/// </summary>
public enum jiaoju {
	jiaoju0
}
