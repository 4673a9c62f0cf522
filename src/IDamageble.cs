/// <summary>
/// Anything bullets and damage areas can hurt. The second form deals the same damage without the
/// hit reaction.
/// </summary>
public interface IDamageble
{
    void OnTakeDamage(float damage);
    void OnTakeDamageWithoutAnimation(float damage);
}
