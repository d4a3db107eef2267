/// <summary>
/// Holds an integer balance with add and threshold checks and saves it as an integer snapshot;
/// restoring a null snapshot leaves the balance unchanged.
/// </summary>
public class BasicVault
{
	public virtual int Value
    {
        get; set;
    }

	public bool HasAny()
	{
		return Value > 0;
	}

	public virtual void Add(int value)
	{
        Value += value;
	}

	public bool Have(double amount)
	{
		return Value >= amount;
	}

	public IntegerSnapshot TakeSnapshot()
	{
		return new IntegerSnapshot(Value);
	}

	public void ApplySnapshot(IntegerSnapshot snapshot)
	{
		if (snapshot != null)
		{
			Value = snapshot.value;
		}
	}
}
