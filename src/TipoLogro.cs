/// <summary>
/// Two kinds, OneTime and ThreeTimes, with underlying int values 0 and 1.
/// </summary>
public enum TipoLogro
{
    OneTime,
    ThreeTimes
}
