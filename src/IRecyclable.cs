/// <summary>
/// Declares Kill as its only member, for objects that can be ended.
/// </summary>
public interface IRecyclable
{
	void Kill();
}
