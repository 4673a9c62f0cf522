// Typed commands for the running game: time passes in frames of 1/30 s, and the player's touches reach the UI as the
// event system would send them (joystick, cards, buttons). `state` reads what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Consola
{
    /// <summary>
    /// Length of one simulated frame. `wait S` runs S / Frame frames rounded to the nearest whole
    /// number, so `wait 2` runs 60 frames and `wait 0.01` (0.3 frames) runs none.
    /// </summary>
    public const float Frame = 1f / 30f;

    /// <summary>
    /// Set to true only by the `quit` command; nothing here sets it back to false.
    /// </summary>
    public bool Terminado { get; private set; }

    /// <summary>
    /// Invariant culture, so numbers typed as "0.5" parse with a dot and every formatted number
    /// prints with a dot, whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// Returned for an unknown command, for a missing or unreadable number, and for an `ad` result
    /// it does not know.
    /// </summary>
    public const string Ayuda = "commands: wait S | move X Z | card N | drag N | ultimate | perk N | revive | giveup |"
        + " ad finished|skipped|failed|none | tap | escape | resume | ok | restart | pad X Y | button | state | quit";

    // Runs one command line and returns what it has to say (Debug.Log lines print on their own while frames run).
    public string Ejecutar(string linea)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the empty pieces
        // from runs of spaces. A null line is treated as empty.
        string[] p = (linea ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are treated as comments: they return nothing and
        // run no frame.
        if (p.Length == 0 || p[0].StartsWith("#"))
        {
            return "";
        }
        try
        {
            // Only the command word is lowercased. Arguments keep their case, so `ad Finished`
            // falls through to the help text in Anuncio.
            switch (p[0].ToLowerInvariant())
            {
                case "wait": Esperar(Num(p, 1)); return "";
                case "move": return Mover(Num(p, 1), Num(p, 2));
                // The number is parsed as a float and then truncated, so `card 2.7` uses slot 2.
                case "card": return Carta((int)Num(p, 1), false);
                case "drag": return Carta((int)Num(p, 1), true);
                case "ultimate": return Ultimate();
                case "perk": return Talento((int)Num(p, 1));
                case "revive": return Pulsar("Revivir");
                case "giveup": return Pulsar("Rendirse");
                case "ad": return Anuncio(p.Length > 1 ? p[1] : "");
                case "tap": return Pulsar("Pantalla");
                case "escape": return Tecla(KeyCode.Escape);
                case "resume": return Pulsar("Reanudar");
                // Presses the first of the three dialog buttons that is visible. If none is
                // visible, it falls back to OkLogro, and Pulsar then answers "(not on screen
                // now)".
                case "ok": return Pulsar(new[] { "OkLogro", "Entendido", "Continuar" }.FirstOrDefault(Visible) ?? "OkLogro");
                case "restart": return Pulsar("JugarOtraVez");
                case "pad": return Mando(Num(p, 1), Num(p, 2));
                case "button": return Tecla(KeyCode.JoystickButton0);
                case "state": return Estado();
                case "quit": Terminado = true; return "";
                default: return Ayuda;
            }
        }
        catch (FormatException)
        {
            return Ayuda;
        }
        catch (Exception e)
        {
            // as the engine does with an exception in an event handler: logged, and the game goes on
            Console.Error.WriteLine(e);
            return "";
        }
    }

    /// <summary>
    /// Reads argument i (the command word is argument 0). If it is absent, a FormatException makes
    /// the caller show the help text, the same as for unparsable text.
    /// </summary>
    static float Num(string[] p, int i)
    {
        if (p.Length <= i)
        {
            throw new FormatException();
        }
        return float.Parse(p[i], Inv);
    }

    /// <summary>
    /// Each frame goes through FrameLoop.RunFrame with the same fixed step. A zero or negative time
    /// rounds to no frames at all.
    /// </summary>
    public static void Esperar(float segundos)
    {
        int frames = Mathf.RoundToInt(segundos / Frame);
        for (int i = 0; i < frames; i++)
        {
            FrameLoop.RunFrame(Frame);
        }
    }

    /// <summary>
    /// A pointer event with no event system behind it; only its screen position is filled in.
    /// </summary>
    static PointerEventData Toque(Vector2 posicion) => new PointerEventData(null) { position = posicion };

    /// <summary>
    /// The x and y of the object's world position. For the canvas elements built in Escenas, this
    /// is the screen point to touch.
    /// </summary>
    static Vector2 Centro(GameObject go) => new Vector2(go.transform.position.x, go.transform.position.y);

    /// <summary>
    /// True only when the name is registered, the object has not been destroyed (the Unity bool
    /// check), and it is active in the hierarchy.
    /// </summary>
    static bool Visible(string boton) => Escenas.Botones.TryGetValue(boton, out GameObject go) && go && go.activeInHierarchy;

    // A key or gamepad button: down and up within the next frame.
    static string Tecla(KeyCode tecla)
    {
        // The key is pressed, and then exactly one frame runs so the game can see it.
        Input.PressKey(tecla);
        FrameLoop.RunFrame(Frame);
        return "";
    }

    // A tap on a button: its EventTrigger gets the click.
    static string Pulsar(string boton)
    {
        // A hidden button is not touched and no frame runs, so the command costs no game time.
        if (!Visible(boton))
        {
            return "(not on screen now)";
        }
        GameObject go = Escenas.Botones[boton];
        // The click goes straight to the EventTrigger that Escenas.Boton wired, at the button's
        // centre. One frame then lets the game react.
        go.GetComponent<EventTrigger>().OnPointerClick(Toque(Centro(go)));
        FrameLoop.RunFrame(Frame);
        return "";
    }

    static string Mover(float x, float z)
    {
        // Only the game's VirtualJoystick type is searched for.
        VirtualJoystick stick = UnityEngine.Object.FindObjectOfType<VirtualJoystick>();
        if (stick == null)
        {
            return "(no joystick on screen)";
        }
        var rect = (RectTransform)stick.transform;
        // `move 0 0` lifts the finger at the stick's centre and runs no frame.
        if (x == 0 && z == 0)
        {
            stick.OnPointerUp(Toque(Centro(stick.gameObject)));
            return "";
        }
        // x and z are in stick radii: the finger lands at centre + (x, z) × half the stick width.
        // With the 300-px stick, `move 1 0` touches 150 px to the right of its centre. The values
        // are not clamped.
        Vector2 dedo = Centro(stick.gameObject) + new Vector2(x, z) * (rect.sizeDelta.x / 2);
        // Pointer down and then a drag at the same point. No frame runs, so the stick stays held
        // until the next `move`, and time only passes with `wait` or another command.
        stick.OnPointerDown(Toque(dedo));
        stick.OnDrag(Toque(dedo));
        return "";
    }

    // The gamepad stick, held at x, y (both read before either is set).
    static string Mando(float x, float y)
    {
        // Both axes are clamped to [-1, 1], so `pad 3 -2` holds (1, -1). They keep their values
        // until the next `pad`, and no frame runs here.
        Input.SetAxis("Horizontal", Mathf.Clamp(x, -1, 1));
        Input.SetAxis("Vertical", Mathf.Clamp(y, -1, 1));
        return "";
    }

    // The hand: the deck's content in a game, the prepared hand in the tutorial.
    static GameObject Mano()
    {
        // The deck is searched for first; the tutorial manager's hand is used only when there is
        // no deck. Returns null when neither exists.
        DeckController mazo = UnityEngine.Object.FindObjectOfType<DeckController>();
        if (mazo != null)
        {
            return mazo.barajaContent;
        }
        TutorialManager guia = UnityEngine.Object.FindObjectOfType<TutorialManager>();
        return guia != null ? guia.baraja : null;
    }

    /// <summary>
    /// Lists only the direct children that are active themselves. The list is empty when the parent
    /// is null or inactive in the hierarchy, so a hidden hand reads as empty.
    /// </summary>
    static List<GameObject> Hijos(GameObject go)
    {
        var lista = new List<GameObject>();
        if (go != null && go.activeInHierarchy)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject hijo = go.transform.GetChild(i).gameObject;
                if (hijo && hijo.activeSelf)
                {
                    lista.Add(hijo);
                }
            }
        }
        return lista;
    }

    static string Carta(int hueco, bool arrastrar)
    {
        // Slots are numbered from 1 for the user, but the card objects are named "0" to "4". So
        // `card 1` looks for the child named "0", and the first match wins.
        GameObject carta = Hijos(Mano()).FirstOrDefault(h => h.name == (hueco - 1).ToString());
        if (carta == null)
        {
            return "(no card in slot " + hueco + ")";
        }
        return Usar(carta, arrastrar);
    }

    static string Ultimate()
    {
        SpecialSkillController especial = UnityEngine.Object.FindObjectOfType<SpecialSkillController>();
        // The ready ultimate is the first active child of the special container. There is none
        // when the controller is missing or the container is empty or hidden.
        GameObject carta = especial == null ? null : Hijos(especial.SpecialContainer).FirstOrDefault();
        return carta == null ? "(no ultimate ready)" : Usar(carta, false);
    }

    // Double tap, or a drag from the card up into the play area and a release there.
    static string Usar(GameObject carta, bool arrastrar)
    {
        // The title is read before the card is acted on, so the reply names the card as it was
        // when it was touched.
        Draggable d = carta.GetComponent<Draggable>();
        string titulo = Titulo(carta);
        if (arrastrar)
        {
            PointerEventData toque = Toque(Centro(carta));
            d.OnBeginDrag(toque);
            // The drop point is mid-width and 60 % of the screen height. On a 1920×1080 screen
            // that is (960, 648), inside the play area Escenas builds from y 220 to 1080.
            toque.position = new Vector2(Screen.width / 2f, Screen.height * 0.6f);
            d.OnDrag(toque);
            d.OnEndDrag(toque);
        }
        else
        {
            // Both clicks arrive in the same frame, one right after the other, with no frame run
            // between them.
            d.OnPointerClick(Toque(Centro(carta)));
            d.OnPointerClick(Toque(Centro(carta)));
        }
        return "used " + titulo;
    }

    static string Titulo(GameObject carta)
    {
        // The search includes inactive children. A card with no text reads "?", and a disabled
        // title is shown in parentheses followed by "active".
        TextMeshProUGUI t = carta.GetComponentInChildren<TextMeshProUGUI>(true);
        return t == null ? "?" : t.enabled ? t.text : "(" + t.text + " active)";
    }

    static string Talento(int n)
    {
        // Presses the talent icon TalentoN. If it is not on screen, that message is returned and
        // the Elegir button is never touched.
        string r = Pulsar("Talento" + n);
        if (r != "")
        {
            return r;
        }
        PerkSelectManager panel = UnityEngine.Object.FindObjectOfType<PerkSelectManager>();
        // The title and description are read before Elegir is pressed, so the reply describes the
        // talent as it was shown. The result of pressing Elegir is not checked.
        string elegido = panel.tituloText.text + ": " + panel.descripcionText.text;
        Pulsar("Elegir");
        return "talent " + elegido;
    }

    static string Anuncio(string resultado)
    {
        // Sets Advertisement.NextResult, the result the next ad will report; `none` sets it to
        // null. The words are matched case-sensitively.
        switch (resultado)
        {
            case "finished": Advertisement.NextResult = ShowResult.Finished; break;
            case "skipped": Advertisement.NextResult = ShowResult.Skipped; break;
            case "failed": Advertisement.NextResult = ShowResult.Failed; break;
            case "none": Advertisement.NextResult = null; break;
            default: return Ayuda;
        }
        return "";
    }

    // ---- what the screen shows ----

    static string Estado()
    {
        var s = new StringBuilder();
        GameController gc = UnityEngine.Object.FindObjectOfType<GameController>();
        // Without a GameController no section is printed.
        if (gc == null)
        {
            return "(loading)";
        }
        // Seconds since the level loaded, with one decimal. "(frozen)" is appended when timeScale
        // is exactly 0.
        s.AppendFormat(Inv, "time {0:0.0}s{1}\n", Time.timeSinceLevelLoad, Time.timeScale == 0 ? " (frozen)" : "");
        if (gc.hpSlider.gameObject.activeInHierarchy)
        {
            s.AppendFormat(Inv, "HP {0:0}/{1:0}\n", gc.hpSlider.value, gc.hpSlider.maxValue);
        }
        if (gc.expSlider.gameObject.activeInHierarchy)
        {
            s.AppendFormat(Inv, "level {0}  exp {1:0}/{2:0}\n", gc.expText.text, gc.expSlider.value, gc.expSlider.maxValue);
        }
        ScoreController puntos = gc.GetComponent<ScoreController>();
        ComboController combo = gc.GetComponent<ComboController>();
        var linea = new List<string>();
        // Score, combo, special bar and ultimate share one line, separated by two spaces. Each
        // appears only while its UI is active, and the line is left out when all are hidden.
        if (puntos.scoreTxt.gameObject.activeInHierarchy)
        {
            linea.Add("score " + puntos.scoreTxt.text);
        }
        if (combo.texto.gameObject.activeInHierarchy)
        {
            linea.Add("combo " + combo.texto.text);
        }
        SpecialSkillController especial = gc.GetComponent<SpecialSkillController>();
        if (especial.specialSkillSlider.gameObject.activeInHierarchy)
        {
            // The slider value is a fraction: 0.35 prints "special bar 35%".
            linea.Add(string.Format(Inv, "special bar {0:0}%", especial.specialSkillSlider.value * 100));
        }
        GameObject ultimate = Hijos(especial.SpecialContainer).FirstOrDefault();
        if (ultimate != null)
        {
            linea.Add("ULTIMATE READY: " + Titulo(ultimate));
        }
        if (linea.Count > 0)
        {
            s.AppendLine(string.Join("  ", linea));
        }
        List<GameObject> mano = Hijos(Mano());
        if (mano.Count > 0)
        {
            s.Append("hand:");
            // Always lists the five slots 1–5 by child name "0"–"4", with "-" for an empty slot,
            // so the numbers match `card N`.
            for (int i = 0; i < 5; i++)
            {
                GameObject carta = mano.FirstOrDefault(c => c.name == i.ToString());
                s.Append("  " + (i + 1) + " " + (carta == null ? "-" : Titulo(carta)));
            }
            s.AppendLine();
        }
        // Counts the enemies that are non-null and whose LivingEntity is not dead.
        int vivos = gc.GetComponent<EnemyController>().GetAllEnemies().Count(e => e != null && !e.GetComponent<LivingEntity>().isDead);
        // The search also finds inactive objects. Each terrain's id is mapped back to its name in
        // Escenas.Terrenos, and several are joined with "+", for example "Desierto".
        string terreno = string.Join("+", Resources.FindObjectsOfTypeAll<TerrainType>().Select(t => Escenas.Terrenos[t.idAsociado]));
        // Money is the saved "DINERO" cloud value, 0 when it is not set.
        s.AppendLine("terrain " + terreno + "  enemies alive " + vivos + "  money "
            + new CloudOnce.CloudPrefs.CloudInt("DINERO", CloudOnce.PersistenceType.Latest, 0).Value);
        s.Append("missions:");
        // Lists only the active missions, in order of their posicion.
        foreach (Mission m in MissionsSingleton.Instance.missions.Where(m => m.activa).OrderBy(m => m.posicion))
        {
            s.Append("  [" + m.descriptionToShow + " " + m.cantidadCompletada + "/" + m.cantidadACompletar + "]");
        }
        s.AppendLine();
        TutorialManager guia = UnityEngine.Object.FindObjectOfType<TutorialManager>();
        if (guia != null)
        {
            s.AppendLine("tutorial step " + guia.currentStep + ": " + guia.textoUI.text);
        }
        JoystickCursor cursor = UnityEngine.Object.FindObjectOfType<JoystickCursor>();
        // Prints the position only while the cursor's arrow image is active.
        if (cursor.cursorImage.gameObject.activeSelf)
        {
            Vector2 punto = ((RectTransform)cursor.transform).anchoredPosition;
            s.AppendFormat(Inv, "gamepad cursor at {0:0}, {1:0}\n", punto.x, punto.y);
        }
        AnimatorUIManager toast = UnityEngine.Object.FindObjectOfType<AnimatorUIManager>();
        // The toast is reported only while its text is non-empty.
        if (toast != null && toast.toastText.text != "")
        {
            s.AppendLine("last toast: " + toast.toastText.text);
        }
        Paneles(s, gc);
        // TrimEnd drops the final newline.
        return s.ToString().TrimEnd();
    }

    /// <summary>
    /// Names each open panel, with the console command that answers it in parentheses. It prints
    /// "none" when nothing is open.
    /// </summary>
    static void Paneles(StringBuilder s, GameController gc)
    {
        var abiertos = new List<string>();
        if (gc.perkGroup.activeInHierarchy)
        {
            PerkSelectManager panel = gc.perkGroup.GetComponentInChildren<PerkSelectManager>();
            // the talent icons (their art is missing here, so their names stand for them)
            var nombres = new List<string>();
            // Icons and offered perks are read in parallel by index. Only the active icons are
            // listed, numbered from 1 so the number matches `perk N`.
            for (int i = 0; i < panel.imagenesPerks.Length; i++)
            {
                if (panel.imagenesPerks[i].gameObject.activeSelf)
                {
                    nombres.Add((i + 1) + " " + panel.perksOfrecidos[i].title);
                }
            }
            // The title shown after an icon is pressed is appended when it is non-empty.
            abiertos.Add("TALENTS: " + string.Join(", ", nombres) + (panel.tituloText.text != "" ? " (shown: " + panel.tituloText.text + ")" : ""));
        }
        if (gc.dialogRevive.gameObject.activeInHierarchy)
        {
            abiertos.Add("REVIVE? (revive = watch an ad / giveup)");
        }
        if (gc.reviveDialog.activeInHierarchy)
        {
            abiertos.Add("REVIVED (ok)");
        }
        if (gc.pauseMenuObject.activeInHierarchy)
        {
            abiertos.Add("PAUSE MENU (resume)");
        }
        if (gc.endGamePanelController.activeInHierarchy)
        {
            EndGamePanel final = gc.endGamePanelController.GetComponent<EndGamePanel>();
            abiertos.Add("END OF RUN: score " + final.scoreText.text + ", money earned " + final.dineroText.text
                + (final.misionCompletadaObject.activeSelf ? ", mission completed!" : "") + " (restart)");
        }
        MiniTutorialController mini = gc.GetComponent<MiniTutorialController>();
        // The mini-tutorial object is checked for null or destroyed before its active state is
        // read.
        if (mini.tutorialGameObject && mini.tutorialGameObject.activeInHierarchy)
        {
            // The first active child with a text is the notice page currently switched on.
            GameObject aviso = Hijos(mini.tutorialGameObject).FirstOrDefault(h => h.GetComponent<TextMeshProUGUI>() != null);
            abiertos.Add("INFO: " + (aviso != null ? aviso.GetComponent<TextMeshProUGUI>().text : "") + " (ok)");
        }
        LogroPanel logro = gc.GetComponent<LogrosController>().logroPanel;
        if (logro.gameObject.activeInHierarchy)
        {
            abiertos.Add("ACHIEVEMENT: " + logro.tituloText.text + " - " + logro.descripcionText.text + ", reward " + logro.recompensaText.text + " (ok)");
        }
        s.AppendLine("panels: " + (abiertos.Count == 0 ? "none" : string.Join(" | ", abiertos)));
    }
}
