/// <summary>
/// Indices of the argument list of LayerFarmStableStatus.goHorseTrainingRefresh and its siblings,
/// in the order FarmEventManager builds it: horse id, weight limit, item list, first flag, value.
/// </summary>
public enum HERFDATA
{
	HORSE_ID,
	KIND,
	SAME,
	REST,
	EXTEND,
}
