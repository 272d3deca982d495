/// <summary>
/// Game request types numbered from one: gift is 1, wish 2.
/// </summary>
public enum GPGameRequestType
{
    TYPE_GIFT  =  1,
    TYPE_WISH  =  2
}
