/// <summary>
/// One round's flags: success, and usedSecondChance, which Neuron.Continue sets.
/// </summary>
public class Run
{
	public bool success;
	public bool usedSecondChance;
}
