/*
 * Holds a double balance that can be set from an int, added to or removed from, checked against
 * amounts, and saved or restored through double snapshots.
 */
using UnityEngine;

public class BasicDoubleVault
{
	private double value;

	public void Set(int value)
	{
		this.value = value;
	}

	public double Value
	{
		get
		{
			return value;
		}
	}

	public void Remove(double value)
	{
		// Removal is a negative Add with no floor, so a large removal leaves the balance below
		// zero.
		Add(-value);
	}

	public void Add(double value)
	{
		this.value += value;
	}

	public bool HasAny()
	{ 
		return Value > 0;
	}

	public bool Have(double amount)
	{
		return Value >= amount;
	}

	public DoubleSnapshot TakeSnapshot()
	{
		return new DoubleSnapshot(Value);
	}

	public void ApplySnapshot(DoubleSnapshot snapshot)
	{
		value = snapshot.value;
		// A restored NaN or infinite value resets the balance to 0.
		if (double.IsInfinity(snapshot.value) ||
		    double.IsNaN(snapshot.value) ||
		    double.IsNegativeInfinity(snapshot.value) ||
		    double.IsPositiveInfinity(snapshot.value))
		{
			value = 0;
		}
	}
}
