/*
 * Holds one upgradeable stat. Its level lives in a cloud-synced int seeded from encrypted prefs,
 * and recargarValores derives the price, the total value and a rich-text display line from that
 * level and the serialized base values. CrearCloudInt must run before ActualizarNivel or
 * AumentarNivel, because the cloud int is not serialized and stays null until then.
 */
using CloudOnce;
using System;
using UnityEngine;

[Serializable]
public class Stat
{
    public int idStat;
    public int currentLevel;
    public int maxLevel;
    public int actualPrice;
    public int factorCoste;
    public int costeBase;
    public float valorTotal;
    public float valorBase;
    public float valorPorNivel;
    public float valorAnadido;
    public string mostrarStat;
    public string textoBase;

    [NonSerialized] private CloudPrefs.CloudInt currentLevelC;

    public void CrearCloudInt()
    {
        // The level saved in encrypted prefs, or 1 when none exists, becomes the starting value of
        // the cloud int.
        currentLevelC = new CloudPrefs.CloudInt("STADISTICA" + idStat, PersistenceType.Highest, EncryptedPlayerPrefs.GetInt("STADISTICA" + idStat, 1));
    }

    public void ActualizarNivel()
    {
        currentLevel = currentLevelC.Value;
    }

    public void AumentarNivel()
    {
        currentLevelC.Value++;
        ActualizarNivel();
    }

    //Como estan guardados sus valores en la base de datos
    //Recalculamos sus valores para ser leidos mas facilmente
    public void recargarValores()
    {
        // The power is truncated to int, so levels 1 to 3 get a factor of 1. Level 4 gives 1.2^4 =
        // 2.07, truncated to 2, so costeBase 100 and factorCoste 10 cost 100 + 10*4*2 = 180.
        actualPrice = costeBase + factorCoste * currentLevel * (int)Math.Pow(1.2f, currentLevel);
        // This sum remains only for an idStat outside 0..10; CalcularValorActual overwrites it for
        // those ids.
        valorTotal = valorBase + valorAnadido;
        CalcularValorActual();

        mostrarStat = "<color=#FFD900FF>" + textoBase + ":</color> ";

        //Se calcula que valor se muetra
        if (valorAnadido > 0)
        {
            if (idStat == 2)
            {
                // Stat 2 shows valorAnadido divided by 1000, matching how CalcularValorActual adds
                // it, with two decimals.
                mostrarStat += valorTotal.ToString("0.00") + " = " + (valorBase + currentLevel * valorPorNivel).ToString("0.00") + " + " + "<color=#FFD900FF>" + (valorAnadido / 1000).ToString("0.00") + "</color> ";
            }
            else
            {
                mostrarStat += valorTotal + " = " + (valorBase + currentLevel * valorPorNivel) + " + " + "<color=#FFD900FF>" + valorAnadido + "</color> ";
            }
        }
        //Como tiene un valor base lo mostramos
        else
        {
            mostrarStat += valorTotal.ToString();
        }

        //Si es un poruentaje o segundos le añadimos % o segundos
        AnadirCaracterAlFinal();
    }

    public string MostrarVelocidad()
    {
        // Returns the levelled base in thousandths minus valorTotal in thousandths, formatted with
        // two decimals.
        return ((valorBase - (currentLevel * valorPorNivel)) / 1000 - valorTotal/1000).ToString("0.00");
    }

    // Calculamos el valor total de la habilidad
    private void CalcularValorActual()
    {
        switch (idStat)
        {
            case 0:
                valorTotal = valorBase + (currentLevel * valorPorNivel) + valorAnadido;
                break;
            case 1:
                valorTotal = valorBase + (currentLevel * valorPorNivel) + valorAnadido;
                break;
            case 2:
                valorTotal = valorBase + (currentLevel * valorPorNivel) + (valorAnadido / 1000);
                break;
            case 3:
                valorTotal = valorBase + (currentLevel * valorPorNivel) + valorAnadido;
                break;
            case 4:
                valorTotal = valorBase + (currentLevel * valorPorNivel);
                break;
            case 5:
                // Stat 5 falls as the level rises and is divided by 1000: valorBase 500 and
                // valorPorNivel 20 at level 5 give 0.4. Stats 4 to 10 leave valorAnadido out.
                valorTotal = (valorBase - (currentLevel * valorPorNivel)) / 1000;
                break;
            case 6:
                valorTotal = valorBase + (currentLevel * valorPorNivel);
                break;
            case 7:
                valorTotal = valorBase + (currentLevel * valorPorNivel);
                break;
            case 8:
                valorTotal = valorBase + (currentLevel * valorPorNivel);
                break;
            case 9:
                valorTotal = valorBase + (currentLevel * valorPorNivel);
                break;
            case 10:
                valorTotal = valorBase - (currentLevel * valorPorNivel);
                break;
        }
    }

    //If the stat is a procentage or time we add a character
    private void AnadirCaracterAlFinal()
    {
        // Ids 6 and above get a percent sign, id 5 gets a seconds unit, and the rest get nothing.
        if (idStat >= 6)
        {
            mostrarStat += " %";
        }
        else if (idStat == 5)
        {
            mostrarStat += " s";
        }
    }
}
