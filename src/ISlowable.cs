/// <summary>
/// Speed changes are additive: a slow is undone by a speed up of the same amount.
/// </summary>
public interface ISlowable
{
    void OnSlow(float slowAmount);
    void OnSpeedUp(float speedAmount);
}
