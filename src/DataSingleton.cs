/*
 * A single shared asset holds the perk, character and achievement data loaded from Resources. It
 * answers unlock queries by comparing each perk's rankUnlock with the cloud-synced
 * CloudVariables.rank. Instance reuses a loaded asset before it creates one, and OnEnable loads
 * each array only while it is still null.
 */
using CloudOnce;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DataSingleton : ScriptableObject
{
    static DataSingleton _instance = null;

    public static DataSingleton Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = Resources.FindObjectsOfTypeAll<DataSingleton>().FirstOrDefault();
            }

            if (!_instance)
            {
                _instance = CreateInstance<DataSingleton>();
            }

            return _instance;
        }
    }

    public Perk[] perks;
    public Character[] characters;
    public Logro[] logros;

    public Perk specialPerk;

    /// <summary>
    /// specialPerk is loaded only alongside perks, and it takes the first asset in the SpecialPerk
    /// folder; an empty folder makes the [0] index throw.
    /// </summary>
    public void OnEnable() {
        if(perks == null){
            perks = Resources.LoadAll<Perk>("Data/Perks");
            specialPerk = Resources.LoadAll<Perk>("Data/SpecialPerk")[0];
        }
        if(characters == null) {
            characters = Resources.LoadAll<Character>("Data/Character");
        }
        if (logros == null) {
            logros = Resources.LoadAll<Logro>("Data/Logros");
        }
    }
    /// <summary>
    /// Counts a perk when its rankUnlock is at or below the current rank. For example, at rank 5
    /// perks needing rank 5 or less count.
    /// </summary>
    public int CantidadPerksDesbloqueados() {
        int total = 0;

        foreach (Perk perk in perks) {
            if(perk.rankUnlock <= CloudVariables.rank) { total = total + 1; }
            
        }

        return total;
    }

    /// <summary>
    /// Linear search on idCharacter that returns null when no character has the id.
    /// </summary>
    public Character RecuperarCharacter(int idCharacter) {
        foreach (Character character in characters) {
            if (character.idCharacter == idCharacter ) return character;
        }
        return null;
    }

    /// <summary>
    /// Returns every perk, not only the unlocked ones. On the way it marks as unlocked each perk
    /// whose rankUnlock is at or below the rank, and it never sets the flag back to false.
    /// </summary>
    public Perk[] RecuperarPerkSeleccionadas() {
        List<Perk> perksSeleccionados = new List<Perk>();
        foreach (Perk perk in perks) {
            if(perk.rankUnlock <= CloudVariables.rank) {
                perk.desbloqueado = true;
            }
            perksSeleccionados.Add(perk);
        }
        return perksSeleccionados.ToArray();
    }

    public void ActualizarPerks() {
        foreach (Perk perk in perks) {
            perk.ComprobarDesbloqueo();
        }
    }

    /// <summary>
    /// Reads the stored flags as they are and returns true for an empty array.
    /// </summary>
    public bool EstanTodosLosPerksDesbloqueadas() {
        foreach (Perk perk in perks) {
            if (!perk.desbloqueado) { return false; }
        }
        return true;
    }

    /// <summary>
    /// Like the card version, this re-checks each perk and then picks uniformly among the ones
    /// still locked. It throws when none are locked.
    /// </summary>
    public Perk RecuperarPerkDesbloqueadoAleatoria() {
        List<Perk> PerksBloqueados = new List<Perk>();
        foreach (Perk perk in perks) {
            perk.ComprobarDesbloqueo();
            if (!perk.desbloqueado) { PerksBloqueados.Add(perk); }
        }
        int r = Random.Range(0, PerksBloqueados.Count);
        return PerksBloqueados[r];
    }
}
