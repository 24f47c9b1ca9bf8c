/// <summary>
/// Press feedback for cells made into buttons at run time: the same as GiftButtonClick.
/// </summary>
public class ButtonScale : GiftButtonClick
{
}
