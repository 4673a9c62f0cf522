// A fresh game world for every test: its own save folder, a reset engine, a fixed seed, the start's own scenes
// (Escenas) and typed commands (Consola). A script exception (the engine prints it to stderr and goes on) fails the test.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Mundo : IDisposable
{
    readonly TextWriter outPrevio = Console.Out, errPrevio = Console.Error;
    readonly StringWriter salida = new StringWriter(), errores = new StringWriter();
    readonly string carpeta = Directory.CreateTempSubdirectory("partida").FullName;
    readonly Consola consola = new Consola();

    protected Mundo()
    {
        Console.SetOut(salida);
        Console.SetError(errores);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.Folder = carpeta;
        FrameLoop.Reset();
        UnityEngine.Random.InitState(7);
        Advertisement.NextResult = ShowResult.Finished;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        GameModeController.modoSeleccionado = GameModeController.MODO_NORMAL;
        EscenarioController.escenarioSeleccionado = 0;
        Escenas.Registrar();
    }

    public void Dispose()
    {
        Console.SetOut(outPrevio);
        Console.SetError(errPrevio);
        FrameLoop.Reset();
        Directory.Delete(carpeta, true);
        Assert.True(errores.ToString() == "", "a script threw:\n" + errores);
    }

    // What the missing menu leaves behind, then the scene as the start loads it; by default until the drop-in is over.
    protected void Jugar(int modo = GameModeController.MODO_NORMAL, int personaje = 0, string escena = "Game", bool aterrizar = true)
    {
        GameModeController.modoSeleccionado = modo;
        EncryptedPlayerPrefs.SetInt("SELECTPERSONAJE", personaje);
        SceneManager.LoadScene(escena);
        FrameLoop.RunFrame(Consola.Frame);
        if (aterrizar)
        {
            Hasta(() => Gun.shoot, 3);
        }
    }

    protected string Orden(string linea) => consola.Ejecutar(linea);
    protected string Salida => salida.ToString();
    protected static void Esperar(float segundos) => Consola.Esperar(segundos);

    // Runs frames until the condition holds (fails after the given game seconds).
    protected static void Hasta(Func<bool> condicion, float segundos)
    {
        for (float t = 0; !condicion(); t += Consola.Frame)
        {
            Assert.True(t < segundos, "condition not reached in " + segundos + " s");
            FrameLoop.RunFrame(Consola.Frame);
        }
    }

    protected static void Guardar(string clave, int valor) => PlayerPrefs.SetInt(clave, valor);
    protected static int Leer(string clave) => PlayerPrefs.GetInt(clave, 0);
    protected static T Uno<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static T[] Todos<T>() where T : UnityEngine.Object => Resources.FindObjectsOfTypeAll<T>();
    protected static int Cuantos(string prefab) => Todos<Transform>().Count(t => t.name == prefab + "(Clone)");

    protected static GameController Juego => Uno<GameController>();
    protected static T De<T>() where T : Component => Juego.GetComponent<T>();
    protected static bool Abierto(GameObject panel) => panel.activeInHierarchy;
    protected static ComandanteIA Jugador => Uno<ComandanteIA>();
    protected static Gun Gun => Uno<Gun>();
    protected static EnemyController Enemigos => Uno<EnemyController>();
    protected static MissionController Cuentas => Uno<MissionController>();
    protected static int Dinero => Leer("CloudOnce.DINERO");

    // No waves of enemies (the controller stays off), for tests that place their own; Arena also keeps the gun quiet.
    protected static void SinOleadas() => Enemigos.enabled = false;

    protected void Arena(int modo = GameModeController.MODO_NORMAL, int personaje = 0)
    {
        Jugar(modo, personaje);
        SinOleadas();
        Gun.shoot = false;
    }

    protected static EnemyIA Zombie(float x, float z)
    {
        Enemigos.SpawnZombie(new Vector3(x, 0.2f, z));
        return Enemigos.GetAllEnemies().Last().GetComponent<EnemyIA>();
    }

    // The controller's own spawn of a mummy or giant zombie (private, as its editor context menu reaches it).
    protected static EnemyIA Enemigo(string metodo, float x, float z)
    {
        typeof(EnemyController).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(Enemigos, new object[] { new Vector3(x, 0.2f, z) });
        return Enemigos.GetAllEnemies().Last().GetComponent<EnemyIA>();
    }
}
