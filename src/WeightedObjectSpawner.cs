/// <summary>
/// Serializable entry pairing an ObjectSpawner with a draw weight, a selection count and whether
/// that count limits it, for WeightedObjectSpawnerList. PrepareToUse saves the count and weight so
/// the list can restore them.
/// </summary>
[System.Serializable]
public class WeightedObjectSpawner
{
	public enum EAmountOfSelections
	{
		Unspecified,
		Infinite,
		HasLimit
	}

	public ObjectSpawner item;
	/// <summary>
	/// The constructor sets this to Infinite; only HasLimit makes the list use up
	/// amountOfSelections.
	/// </summary>
	public WeightedObjectSpawner.EAmountOfSelections allowedSelections;

	/// <summary>
	/// Saved values from PrepareToUse; they are zero until it runs.
	/// </summary>
	int _originalAmountOfSelections;
	float _originalWeight;

	public WeightedObjectSpawner()
	{
		weight = 1.0f;
		amountOfSelections = 1;
		allowedSelections = WeightedObjectSpawner.EAmountOfSelections.Infinite;
	}

	public ObjectSpawner Item
	{
		get
		{
			return item;
		}

		set
		{
			item = value;
		}
	}
	public float weight = 1.0f;
	public float Weight
	{
		get
		{
			return weight;
		}
		set
		{
			weight = value;
		}
	}
	public int amountOfSelections = 1;
	public int AmountOfSelections
	{
		get
		{
			return amountOfSelections;
		}
		set
		{
			amountOfSelections = value;
		}
	}
	public WeightedObjectSpawner.EAmountOfSelections AllowedSelections
	{
		get
		{
			return allowedSelections;
		}
		set
		{
			allowedSelections = value;
		}
	}
	public int OriginalAmountOfSelections
	{
		get
		{
			return _originalAmountOfSelections;
		}
	}
	public float OriginalWeight
	{
		get
		{
			return _originalWeight;
		}
		set
		{
			_originalWeight = value;
		}
	}

	public void PrepareToUse()
	{
		_originalAmountOfSelections = amountOfSelections;
		_originalWeight = weight;
	}
}
