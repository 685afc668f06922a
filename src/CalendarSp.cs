/// <summary>
/// A special day of the calendar month (the entries of the month's "sp" list), kept by CalendarNumbers.
/// </summary>
public class CalendarSp
{
}
