// The start: `game [mode 0-8] [character 0-3] [card ids for mode 3...]` or `tutorial`. It does what the missing menu
// would (mode, character, picked cards), builds the scenes and runs frames while reading commands from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        bool tutorial = args.Length > 0 && args[0] == "tutorial";
        int[] numeros = args.Skip(1).Select(a => int.TryParse(a, out int n) && n >= 0 ? n : -1).ToArray();
        int modo = numeros.Length > 0 ? numeros[0] : GameModeController.MODO_NORMAL;
        int personaje = numeros.Length > 1 ? numeros[1] : 0;
        int[] elegidas = numeros.Skip(2).ToArray();
        Escenas.Registrar();
        // the menu offers only modes 0-8, characters 0-3 and the cards the game has
        if (!tutorial && (args.Length == 0 || args[0] != "game" || numeros.Contains(-1) || modo > GameModeController.MODO_DOBLE_EXP || personaje > 3
            || elegidas.Any(id => !CardsSinlgeton.Instance.cards.Any(carta => carta.idCard == id))))
        {
            Console.WriteLine("usage: game [mode 0-8] [character 0-3] [card ids, mode 3] | tutorial");
            return 1;
        }
        if (!tutorial)
        {
            GameModeController.modoSeleccionado = modo;
            EncryptedPlayerPrefs.SetInt("SELECTPERSONAJE", personaje);
            if (GameModeController.modoSeleccionado == GameModeController.MODO_CARD_PICKER)
            {
                // the card picker screen: the picked cards are selected, the others not (five at least)
                if (elegidas.Length < 5)
                {
                    Console.WriteLine("mode 3 needs at least five card ids to pick");
                    return 1;
                }
                foreach (Card carta in CardsSinlgeton.Instance.cards)
                {
                    EncryptedPlayerPrefs.SetBool("SKILLSELECCIONADA" + carta.idCard, elegidas.Contains(carta.idCard));
                    carta.ComprobarSeleccion();
                }
            }
            EncryptedPlayerPrefs.Save();
        }
        SceneManager.LoadScene(tutorial ? "Tutorial" : "Game");
        FrameLoop.RunFrame(Consola.Frame);
        Console.WriteLine(Consola.Ayuda);

        var consola = new Consola();
        string linea;
        while (!consola.Terminado && (linea = Console.ReadLine()) != null)
        {
            string salida = consola.Ejecutar(linea);
            if (salida != "")
            {
                Console.WriteLine(salida);
            }
        }
        // Unity writes the player prefs when the application quits
        PlayerPrefs.Save();
        return 0;
    }
}
