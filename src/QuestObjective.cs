/// <summary>
/// Holds one numeric goal, met once progress reaches target.
/// </summary>
public class QuestObjective
{
	public float progress;

	public float target;

	public QuestObjective(float target)
	{
		this.target = target;
	}

	public bool IsCompleted()
	{
		return progress >= target;
	}
}
