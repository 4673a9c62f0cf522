using Assets.Scripts.Engine;
using CloudOnce;

/// <summary>
/// The player's upgrade stats and money, created on first use so any Awake can read it. Each stat
/// property is the bonus of the bought levels (currentLevel * valorPorNivel), which the callers add
/// to their own base values.
/// </summary>
public class DEngine
{
    private static DEngine _instance;

    public static DEngine instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DEngine();
            }
            return _instance;
        }
    }

    public bool vibrationActive = true;

    private Stat[] stats;
    private CloudPrefs.CloudInt dineroC;

    private DEngine()
    {
        stats = Data.CargarStats();
        dineroC = new CloudPrefs.CloudInt("DINERO", PersistenceType.Latest, 0);
    }

    public float HP { get { return Bonus(0); } }
    public float Speed { get { return Bonus(1); } }
    public int BulletDamage { get { return (int)Bonus(3); } }
    public float BuleetSpeedTravel { get { return Bonus(4); } }
    //Milisegundos
    public float SkillRechargeTime { get { return Bonus(5); } }
    public float CriticalChance { get { return Bonus(6); } }
    //Porcentaje, que Projectile suma a su multiplicador
    public float CriticalDamage { get { return Bonus(7) / 100; } }
    public float PowerUpChance { get { return Bonus(8); } }
    //Porcentaje
    public float ExpEarned { get { return Bonus(9); } }
    //Porcentaje
    public float DamageResist { get { return Bonus(10); } }

    public void AumentarDinero(int cantidad)
    {
        dineroC.Value += cantidad;
    }

    private float Bonus(int idStat)
    {
        // Re-reads the stored level, so upgrades bought after the first use count.
        Stat stat = stats[idStat];
        stat.ActualizarNivel();
        return stat.currentLevel * stat.valorPorNivel;
    }
}
