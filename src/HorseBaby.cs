/// <summary>
/// The newborn foal of the birth scene: nothing of its own beyond HorseBase.
/// </summary>
public class HorseBaby : HorseBase
{
}
