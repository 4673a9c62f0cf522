/*
 * Holds public fields with no behaviour: text strings, a Sprite, int and bool values that default
 * to zero or false, and a Card reference.
 */
using UnityEngine;

public class UnlockedItem {
    public int idItem;
    public string title;
    public string description;
    public string increasedByLevelText;
    public Sprite imagen;
    public int precio = 0;
    public bool isSkill = false;
    public bool desbloqueado = false;
    public int currentLevel = 0;
    public string buyType;

    public Card currentSkill;
}
