/*
 * Picks the player's active missions from a pool loaded from Resources. Cloud-synced flags keep
 * back missions tied to content the player has not seen yet. RecuperarNuevaMision draws random
 * missions until one is inactive and allowed by those flags, then activates it in the requested
 * slot. RecuperarMissionesSeleccionadas returns the active missions and, when there are none,
 * fills slots 0 to 2.
 */
using CloudOnce;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionsSingleton : ScriptableObject
{
    static MissionsSingleton _instance = null;

    public static MissionsSingleton Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = Resources.FindObjectsOfTypeAll<MissionsSingleton>().FirstOrDefault();
            }

            if (!_instance)
            {
                _instance = CreateInstance<MissionsSingleton>();
            }

            return _instance;
        }
    }

    public Mission[] missions;

    /// <summary>
    /// Flags for whether power-ups, mummies, clouds and the giant zombie have been shown. Missions
    /// with ids 0, 8, 4 and 9 need them.
    /// </summary>
    CloudPrefs.CloudBool powerUpsMostradosC;
    CloudPrefs.CloudBool momiasMostradasC;
    CloudPrefs.CloudBool nubesMostradasC;
    CloudPrefs.CloudBool giantZombieMostradoC;

    /// <summary>
    /// The cloud flags are rebuilt on every enable with a default of false. The Highest persistence
    /// type from CloudOnce resolves conflicts between local and cloud values.
    /// </summary>
    public void OnEnable() {
        if (missions == null) {
            missions = Resources.LoadAll<Mission>("Data/Missions");
        }
        powerUpsMostradosC = new CloudPrefs.CloudBool("PowerUpMostrados", PersistenceType.Highest, false);
        momiasMostradasC = new CloudPrefs.CloudBool("MomiasMostradas", PersistenceType.Highest, false);
        nubesMostradasC = new CloudPrefs.CloudBool("NubesMostradas", PersistenceType.Highest, false);
        giantZombieMostradoC = new CloudPrefs.CloudBool("GiantZombieMostradas", PersistenceType.Highest, false);
    }

    /// <summary>
    /// This draws at random until one mission passes. It needs at least one inactive mission that
    /// passes the flags, otherwise the loop does not end.
    /// </summary>
    public Mission RecuperarNuevaMision(int posicion) {
        bool generadaAdecuadamente = false;
        // The flags are read once, before the draw loop, so they stay fixed for the whole call.
        bool powerUpsMostrados = powerUpsMostradosC.Value;
        bool MomiasMostradas = momiasMostradasC.Value;
        bool nubesMostradas = nubesMostradasC.Value;
        bool giantZombieMostrado = giantZombieMostradoC.Value;
        int missionObtainedPositon = 0;

        while (!generadaAdecuadamente) {
            missionObtainedPositon = Random.Range(0, missions.Length);
            // A draw first passes when the mission is inactive. The checks below can then reject
            // it when its id needs a flag that is false, for example id 8 while mummies have not
            // been shown.
            if (!(missions[missionObtainedPositon].activa)) {
                generadaAdecuadamente = true;
            }
            if (missions[missionObtainedPositon].idMision == 0 && !powerUpsMostrados) {
                generadaAdecuadamente = false;
            }
            if (missions[missionObtainedPositon].idMision == 8 && !MomiasMostradas) {
                generadaAdecuadamente = false;
            }
            if(missions[missionObtainedPositon].idMision == 4 && !nubesMostradas) {
                generadaAdecuadamente = false;
            }
            if(missions[missionObtainedPositon].idMision == 9 && !giantZombieMostrado) {
                generadaAdecuadamente = false;
            }
        }

        missions[missionObtainedPositon].ActivarMission(posicion);
        return missions[missionObtainedPositon];
    }

    /// <summary>
    /// With no active missions, three are drawn one after another for positions 0, 1 and 2.
    /// </summary>
    public Mission[] RecuperarMissionesSeleccionadas() {
        List<Mission> misionesActivas = new List<Mission>();
        foreach (Mission mission in missions) {
            if (mission.EstaActivo()) { misionesActivas.Add(mission); }
        }
        if(misionesActivas.Count == 0) {
            misionesActivas.Add(RecuperarNuevaMision(0));
            misionesActivas.Add(RecuperarNuevaMision(1));
            misionesActivas.Add(RecuperarNuevaMision(2));
        }
        return misionesActivas.ToArray();
    }
}
