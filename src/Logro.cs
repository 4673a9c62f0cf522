/*
 * Tracks one achievement's progress and tier, stored as CloudOnce values seeded from
 * EncryptedPlayerPrefs. A OneTime logro completes when its count reaches numberToUnlock. A
 * ThreeTimes logro climbs Vacio, Bronce and Plata against numberToUnlock, numberToUnlock2 and
 * numberToUnlock3, and completes from Plata. Each step pays money through DEngine.instance, using
 * the reward PonerReward sets from the state.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Logro")]
public class Logro : ScriptableObject
{
    public int idLogro;
    public string title;
    public string descripcion;
    public TipoLogro tipoLogro;
    public int numberToUnlock;
    public int numberToUnlock2;
    public int numberToUnlock3;
    public int rewardBase;
    [HideInInspector]
    public int currentAchieved;
    [HideInInspector]
    public int reward;
    [HideInInspector]
    public EstadoLogro estado;
    CloudOnce.CloudPrefs.CloudInt estadoC;
    CloudOnce.CloudPrefs.CloudInt currentAchievedC;

    public void OnEnable()
    {
        // The state uses Latest, so the newest write wins in a sync: Completado is stored as -1,
        // which Highest would lose to any tier.
        estadoC = new CloudOnce.CloudPrefs.CloudInt("LOGROESTADO" + idLogro, CloudOnce.PersistenceType.Latest, EncryptedPlayerPrefs.GetInt("LOGROESTADO" + idLogro, 0));
        currentAchievedC = new CloudOnce.CloudPrefs.CloudInt("LogroCantidadAlcanzada" + idLogro, CloudOnce.PersistenceType.Latest, EncryptedPlayerPrefs.GetInt("LogroCantidadAlcanzada" + idLogro, 0));
        // RefrescarValores must run first so that PonerReward picks the tier loaded from the
        // cloud.
        RefrescarValores();
        PonerReward();
    }

    public void RefrescarValores()
    {
        estado = (EstadoLogro)estadoC.Value;
        currentAchieved = currentAchievedC.Value;
    }

    /// <summary>
    /// Returns true when the new count reaches the current threshold. Progress is saved only while
    /// it stays below the threshold. Advancing resets the count to 0 and drops any excess: 8 + 5
    /// against a threshold of 10 moves to Bronce with 0, not 3. A ThreeTimes logro already
    /// Completado gets threshold 0, so the call returns true and changes nothing.
    /// </summary>
    public bool AumentarCantidadConseguida(int cantidad)
    {
        bool aumento = false;
        currentAchieved += cantidad;
        int numeroACompletar = 0;
        switch (tipoLogro)
        {
            case TipoLogro.OneTime:
                numeroACompletar = numberToUnlock;
                break;
            case TipoLogro.ThreeTimes:
                switch (estado)
                {
                    case EstadoLogro.Vacio:
                        numeroACompletar = numberToUnlock;
                        break;
                    case EstadoLogro.Bronce:
                        numeroACompletar = numberToUnlock2;
                        break;
                    case EstadoLogro.Plata:
                        numeroACompletar = numberToUnlock3;
                        break;
                }
                break;
        }
        if(currentAchieved >= numeroACompletar){
            aumento = true;
            switch (tipoLogro)
            {
                case TipoLogro.OneTime:
                    CompletarLogro();
                    break;
                case TipoLogro.ThreeTimes:
                    switch (estado)
                    {
                        case EstadoLogro.Vacio:
                            SiguientePasoLogro();
                            break;
                        case EstadoLogro.Bronce:
                            SiguientePasoLogro();
                            break;
                        case EstadoLogro.Plata:
                            CompletarLogro();
                            break;
                    }
                    break;
            }
        }
        else
        {
            currentAchievedC.Value = currentAchieved;
        }
        return aumento;
    }

    private void CompletarLogro()
    {
        // Pays the reward already set for the current tier, so completing from Plata pays
        // rewardBase * 3.
        DEngine.instance.AumentarDinero(reward);
        estado = EstadoLogro.Completado;
        estadoC.Value = (int)EstadoLogro.Completado;

    }

    private void SiguientePasoLogro()
    {
        currentAchieved = 0;
        // The step to the next tier depends on the enum declaring Vacio, Bronce and Plata in
        // consecutive order.
        estado = estado + 1;
        // The reward is recomputed before the payout, so moving from Vacio to Bronce pays
        // rewardBase * 2.
        PonerReward();
        estadoC.Value = (int)estado;
        currentAchievedC.Value = 0;
        DEngine.instance.AumentarDinero(reward);
    }

    private void PonerReward()
    {
        switch (estado)
        {
            case EstadoLogro.Vacio:
                reward = rewardBase;
                break;
            case EstadoLogro.Bronce:
                reward = rewardBase * 2;
                break;
            case EstadoLogro.Plata:
                reward = rewardBase * 3;
                break;
            case EstadoLogro.Completado:
                if(tipoLogro == TipoLogro.OneTime)
                {
                    reward = rewardBase;
                }
                else
                {
                    reward = rewardBase * 3;
                }
                break;
        }
    }
}
