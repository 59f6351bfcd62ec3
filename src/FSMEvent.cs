/// <summary>
/// An event of an FSMSystem; states key their transitions on its id.
/// </summary>
public class FSMEvent
{
	public int id;
	public string name;

	public FSMEvent(int id, string name)
	{
		this.id = id;
		this.name = name;
	}
}
