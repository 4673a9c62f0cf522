/*
 * A single shared asset holds every skill card and special-skill card, loaded from Resources.
 * Callers filter or search those arrays. The Instance getter first reuses any loaded instance of
 * the type and only creates a new one when none exists. OnEnable fills each array only while it is
 * still null, so arrays already set on the asset are kept.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardsSinlgeton : ScriptableObject
{
    static CardsSinlgeton _instance = null;

    /// <summary>
    /// Lazily resolves the shared instance. Unity's overloaded bool test also treats a destroyed
    /// object as missing.
    /// </summary>
    public static CardsSinlgeton Instance
    {
        get
        {
            if (!_instance)
            {
                // If it is not set, look for an existing instance.
                _instance = Resources.FindObjectsOfTypeAll<CardsSinlgeton>().FirstOrDefault();
            }

            if (!_instance)
            {
                // If it still could not be found, create it.
                _instance = CreateInstance<CardsSinlgeton>();
            }

            return _instance;
        }
    }

    public Card[] cards;
    public Card[] specialSkillsCards;

    /// <summary>
    /// The two card sets come from separate Resources folders. A card in SpecialSkills is only
    /// found through RecuperarHabilidadEspecial.
    /// </summary>
    public void OnEnable() {
        if (cards == null) {
            cards = Resources.LoadAll<Card>("Data/Skills");
        }
        if (specialSkillsCards == null) {
            specialSkillsCards = Resources.LoadAll<Card>("Data/SpecialSkills");
        }
    }

    /// <summary>
    /// Linear search on idCard that returns the first match, or null when no special card has that
    /// id.
    /// </summary>
    public Card RecuperarHabilidadEspecial(int index) {
        Card card = null;
        foreach (Card carditerator in specialSkillsCards) {
            if (carditerator.idCard == index) {
                card = carditerator;
                break;
            }
        }
        return card;
    }

    /// <summary>
    /// Each call builds a new array, so changing it does not change cards.
    /// </summary>
    public Card[] RecuperarCartasSeleccionadas() {
        List<Card> cartasSeleccionadas = new List<Card>();
        foreach (Card card in cards) {
            if (card.EstaSeleccionada()) { cartasSeleccionadas.Add(card); }
        }
        return cartasSeleccionadas.ToArray();
    }

    public Card[] RecuperarCartasDesbloqueadas() {
        List<Card> CartasDesbloqueadas = new List<Card>();
        foreach (Card card in cards) {
            if (card.desbloqueado) { CartasDesbloqueadas.Add(card); }
        }
        return CartasDesbloqueadas.ToArray();
    }

    /// <summary>
    /// Keeps cards that are unlocked and whose defensiveSkills flag is false.
    /// </summary>
    public Card[] RecuperarCartasDesbloqueadasYNoDefensivas() {
        List<Card> CartasDesbloqueadasYNoDefensivas = new List<Card>();
        foreach (Card card in cards) {
            if (card.desbloqueado && !card.defensiveSkills) { CartasDesbloqueadasYNoDefensivas.Add(card); }
        }
        return CartasDesbloqueadasYNoDefensivas.ToArray();
    }

    /// <summary>
    /// Reads the stored desbloqueado flags without re-checking them, and returns true when cards is
    /// empty.
    /// </summary>
    public bool EstanTodasLasCartasDesbloqueadas() {
        foreach (Card card in cards) {
            if (!card.desbloqueado) { return false;  }
        }
        return true;
    }

    /// <summary>
    /// For every card this re-checks selection, then unlock, then level and price, in that order.
    /// </summary>
    public void ActualizarCartas() {
        foreach (Card card in cards) {
            card.ComprobarSeleccion();
            card.ComprobarDesbloqueo();
            card.ActualizarNivelYPrecio();
        }
    }

    /// <summary>
    /// Re-checks each card's unlock first, then picks uniformly among the cards that are still
    /// locked. With none locked the list is empty, Random.Range(0, 0) returns 0, and indexing the
    /// empty list throws.
    /// </summary>
    public Card RecuperarCartaDesbloqueadaAleatoria() {
        List<Card> CartasBloqueadas = new List<Card>();
        foreach (Card card in cards) {
            card.ComprobarDesbloqueo();
            if (!card.desbloqueado) { CartasBloqueadas.Add(card); }
        }
        int r = Random.Range(0, CartasBloqueadas.Count);
        return CartasBloqueadas[r];
    }
}
