/*
 * Holds one mission whose target, payout and experience scale with the player's CloudOnce rank.
 * Its active flag, progress and slot position are kept in CloudOnce values. ActivarMission
 * recomputes the scaled numbers and starts progress at 0. AumentarCantidadCompletada advances and
 * saves progress, and ReiniciarMission clears it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Mission")]
public class Mission : ScriptableObject
{
    public int idMision;
    public string title;
    [HideInInspector]
    public string descriptionToShow;
    public int cantidadACompletarBase;
    public int recompensaBase;
    public int experienciaGanadaBase;
    [HideInInspector]
    public int posicion;
    [HideInInspector]
    public bool activa;
    [HideInInspector]
    public int cantidadCompletada;
    [HideInInspector]
    public int cantidadACompletar;
    [HideInInspector]
    public int recompensa;
    [HideInInspector]
    public int experienciaGanada;

    CloudOnce.CloudPrefs.CloudBool activaC;
    CloudOnce.CloudPrefs.CloudInt cantidadCompletadaC;
    CloudOnce.CloudPrefs.CloudInt posicionC;

    public void OnEnable()
    {
        // This can run before the cloud values exist because it reads only the rank and the base
        // fields.
        CalcularDatosEnFuncionDelNivel();
        activaC = new CloudOnce.CloudPrefs.CloudBool("MISIONACTIVA" + idMision, CloudOnce.PersistenceType.Latest, false);
        // Latest keeps the newest write in a sync, so a reset to 0 is not lost to a higher old
        // count.
        cantidadCompletadaC = new CloudOnce.CloudPrefs.CloudInt("MISIONCOMPLETADA" + idMision, CloudOnce.PersistenceType.Latest, 0);
        posicionC = new CloudOnce.CloudPrefs.CloudInt("MISIONACTIVAPOSICION" + idMision, CloudOnce.PersistenceType.Latest, 0);
        RefrescarValores();
    }

    public void RefrescarValores()
    {
        activa = activaC.Value;
        cantidadCompletada = cantidadCompletadaC.Value;
        if (activa)
        {
            // An inactive mission keeps whatever posicion it already had.
            posicion = posicionC.Value;
        }
    }

    public bool AumentarCantidadCompletada(int cantidad)
    {
        bool haCompletado = false;
        cantidadCompletada += cantidad;
        // Progress is capped at the target, so reaching or passing it stores exactly
        // cantidadACompletar and returns true.
        if(cantidadACompletar <= cantidadCompletada)
        {
            cantidadCompletada = cantidadACompletar;
            haCompletado = true;
        }
        cantidadCompletadaC.Value = cantidadCompletada;
        return haCompletado;
    }

    public void ActivarMission(int posicion)
    {
        activa = true;
        this.posicion = posicion;
        CalcularDatosEnFuncionDelNivel();
        activaC.Value = activa;
        cantidadCompletadaC.Value = 0;
        posicionC.Value = posicion;
    }

    public void ReiniciarMission()
    {
        activa = false;
        cantidadCompletada = 0;
        activaC.Value = activa;
        cantidadCompletadaC.Value = cantidadCompletada;
    }

    public bool EstaActivo()
    {
        return activa;
    }

    private void CalcularDatosEnFuncionDelNivel()
    {
        int rank = CloudOnce.CloudVariables.rank;
        // Integer math adds 4 percent of the base per rank, rounded down: base 50 at rank 5 gives
        // 50 * 5 * 4 / 100 = 10, so the target is 60.
        int cantidadACalcular = cantidadACompletarBase * rank * 4 / 100;
        cantidadACompletar = cantidadACompletarBase + cantidadACalcular; 
        // The payout multiplier is rank / 4 rounded up: ranks 1 to 4 give 1, rank 5 gives 2, and
        // rank 0 gives 0, which means no reward or experience.
        int porcentajeParaRecompensa = (int)System.Math.Ceiling(rank * 0.25f);
        recompensa = recompensaBase * porcentajeParaRecompensa;
        experienciaGanada = experienciaGanadaBase * porcentajeParaRecompensa;
        // title works as a template, and its {0} is replaced by the target count.
        descriptionToShow = title.Replace("{0}", cantidadACompletar.ToString());
    }




}
