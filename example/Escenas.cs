// The engine's part, in code: what the Unity editor would hold for this game - the scenes (game, tutorial and the four
// terrains) and the prefabs (bullets, enemies, models, effects, power-ups, cards, clouds), with their inspector values
// and button wiring. No game logic: every component is the game's own script or an engine stand-in.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Escenas
{
    /// <summary>
    /// The index is the terrain id: TerrainType.idAsociado holds it, and Consola.Estado maps it
    /// back to these names. The names are also the scene names registered in Registrar.
    /// </summary>
    public static readonly string[] Terrenos = { "Desierto", "Forest", "Ciudad", "Pozo" };

    // Prefab assets by name, and the buttons of the scene loaded last (the console presses them).
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Filled by Boton and by the tutorial guide, keyed by button name. Juego clears it, and a
    /// later button with the same name replaces the earlier one.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Botones = new Dictionary<string, GameObject>();

    // Five cards the tutorial scene holds ready in its hand (no deck there).
    static readonly string[] cartasTutorial = { "Bomb", "CircularShoot", "LightingCloud", "PowerShoot", "Sprint" };

    /// <summary>
    /// Prefabs are built before any scene is registered because the scene builders fetch them
    /// through P.
    /// </summary>
    public static void Registrar()
    {
        // Clearing first means calling this again rebuilds every prefab instead of mixing old and
        // new entries.
        Prefabs.Clear();
        CrearPrefabs();
        FrameLoop.RegisterScene("Game", () => Juego(false));
        FrameLoop.RegisterScene("Tutorial", () => Juego(true));
        for (int i = 0; i < Terrenos.Length; i++)
        {
            // A copy per iteration, because a `for` loop variable is shared by all its lambdas.
            // Without it, every terrain scene would be built with id 4 and fail.
            int id = i;
            FrameLoop.RegisterScene(Terrenos[i], () => Terreno(id));
        }
    }

    /// <summary>
    /// Looks up a prefab by name. An unknown name throws KeyNotFoundException, so a prefab must be
    /// created before any builder that fetches it runs.
    /// </summary>
    public static GameObject P(string nombre) => Prefabs[nombre];

    // ---- small builders ----

    static GameObject Nuevo(string nombre, Transform padre, params Type[] tipos)
    {
        var go = new GameObject(nombre, tipos);
        if (padre != null)
        {
            // worldPositionStays false keeps the child's local values as set, relative to its
            // parent.
            go.transform.SetParent(padre, false);
        }
        return go;
    }

    static T Add<T>(GameObject go, Action<T> campos = null) where T : Component
    {
        // The optional setter fills the new component's fields straight after it is added,
        // standing in for the inspector values.
        T c = go.AddComponent<T>();
        campos?.Invoke(c);
        return c;
    }

    static GameObject En(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A UI element: a rectangle of w x h centred at (x, y) of its parent (screen pixels on the canvas).
    static GameObject Ui(string nombre, Transform padre, float x, float y, float w, float h, params Type[] tipos)
    {
        // RectTransform comes first in the type list, so the object is created with it in place of
        // a plain Transform.
        var lista = new List<Type> { typeof(RectTransform) };
        lista.AddRange(tipos);
        GameObject go = Nuevo(nombre, padre, lista.ToArray());
        var r = (RectTransform)go.transform;
        // The position is the anchored position relative to the parent. On the canvas this is
        // screen pixels, with the origin at bottom left.
        r.anchoredPosition = new Vector2(x, y);
        r.sizeDelta = new Vector2(w, h);
        return go;
    }

    static TextMeshProUGUI Texto(string nombre, Transform padre, float x, float y, string texto = "")
    {
        // Every text element is a 400×60 rectangle.
        var t = Ui(nombre, padre, x, y, 400, 60, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        t.text = texto;
        return t;
    }

    static Slider Barra(string nombre, Transform padre, float x, float y)
    {
        return Ui(nombre, padre, x, y, 400, 40, typeof(Slider)).GetComponent<Slider>();
    }

    static GameObject Panel(string nombre, Transform padre, bool activo, params Type[] tipos)
    {
        // A 1000×700 rectangle centred at (960, 540), the middle of the 1920×1080 canvas. It gets
        // a background Image and starts active or hidden as asked.
        GameObject go = Ui(nombre, padre, 960, 540, 1000, 700, tipos);
        go.AddComponent<Image>();
        go.SetActive(activo);
        return go;
    }

    // A button: an Image with an EventTrigger whose click runs what the editor's OnClick would.
    static GameObject Boton(string nombre, Transform padre, float x, float y, Action pulsar, float w = 240, float h = 90)
    {
        GameObject go = Ui(nombre, padre, x, y, w, h, typeof(Image), typeof(EventTrigger));
        var entrada = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
        // The listener ignores the event data; any PointerClick, including Consola's synthetic
        // one, runs the action.
        entrada.callback.AddListener(_ => pulsar());
        go.GetComponent<EventTrigger>().triggers.Add(entrada);
        // Recording the button here is what lets Consola press it by name.
        Botones[nombre] = go;
        return go;
    }

    // Animator in a state, with its trigger -> state table ("Trigger>State").
    static Animator Anim(GameObject go, string estado, params string[] transiciones)
    {
        var a = go.AddComponent<Animator>();
        foreach (string t in transiciones)
        {
            // Each "Trigger>State" entry is split at '>': "Death>Muerte" makes trigger Death lead
            // to state Muerte.
            string[] p = t.Split('>');
            a.AddTransition(p[0], p[1]);
        }
        // The starting state is played after the whole table has been added.
        a.Play(estado);
        return a;
    }

    static AudioClip Clip(string nombre) => new AudioClip { name = nombre };

    static AudioRandom Sonidos(string nombre, Transform padre)
    {
        GameObject go = Nuevo(nombre, padre, typeof(AudioSource));
        // Two named clips, nombre + "1" and nombre + "2", for the AudioRandom on the new
        // AudioSource object.
        return Add<AudioRandom>(go, a => a.clips = new[] { Clip(nombre + "1"), Clip(nombre + "2") });
    }

    static SphereCollider Esfera(GameObject go, float radio, float alto = 0.5f)
    {
        // The collider's centre is raised by `alto`, 0.5 unless given, so a radius-0.4 enemy
        // sphere sits centred half a unit above the ground.
        return Add<SphereCollider>(go, c => { c.radius = radio; c.center = new Vector3(0, alto, 0); });
    }

    static GameObject Pre(string nombre, Action<GameObject> hacer)
    {
        // The prefab is built through FrameLoop.Prefab and also kept by name for P.
        GameObject go = FrameLoop.Prefab(nombre, hacer);
        Prefabs[nombre] = go;
        return go;
    }

    // A 3D model's two renderers.
    static void Modelo(GameObject go)
    {
        Nuevo("Cuerpo", go.transform, typeof(SkinnedMeshRenderer));
        Nuevo("Cabeza", go.transform, typeof(MeshRenderer));
    }

    // ---- prefabs ----

    static void CrearPrefabs()
    {
        // The effect prefabs come first and have no builder, because the prefabs below fetch them
        // through P.
        foreach (string fx in new[] { "Sangre", "Explosion", "Rayo", "FxInmune", "FxEscudo", "FxGolpe" })
        {
            Pre(fx, null);
        }
        // The two bullets must exist before the cards and the scene look them up.
        Pre("Bala", g => Bala(Add<Projectile>(g)));
        Pre("BalaBoomerang", g => Bala(Add<BoomerangProjectile>(g)));
        Pre("CharcoSangre", g => { Add<ColliderDamage>(g, c => { c.damageDone = 3; c.hitFX = P("FxGolpe"); }); Esfera(g, 0.6f, 0); });
        Pre("OrbeEstatico", g => { Add<ColliderDamage>(g, c => { c.damageDone = 8; c.hitFX = P("FxGolpe"); }); Esfera(g, 0.8f); });
        Pre("Nova", g =>
        {
            // The nova hits for 15 and uses the FxGolpe effect on damage.
            Add<ColliderScale>(g, c => { c.speed = 0.1f; c.damageDone = 15; c.tipo = ColliderScale.Type.Hit; c.damageFX = P("FxGolpe"); });
            Esfera(g, 0.4f);
        });
        Mina("Mina", 30, 1.5f);
        Mina("MinaPlasma", 50, 2f);
        Mina("MinaVeneno", 20, 2.5f);
        Pre("Portal", g => { Add<PortalManager>(g); Esfera(g, 0.8f); });
        Pre("Torbellino", g => { Add<TornadoEffect>(g); Esfera(g, 0.6f); });
        Pre("Orbitas", g =>
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject orbe = Nuevo("Orbe", g.transform, typeof(Orbit));
                // Three orbs 120° apart on a circle of radius 1.5, half a unit above the centre.
                orbe.transform.localPosition = Quaternion.Euler(0, 120 * i, 0) * new Vector3(1.5f, 0.5f, 0);
                Esfera(orbe, 0.3f, 0);
            }
        });
        Pre("Nube", g => { Add<CloudTrigger>(g); Esfera(g, 1.5f); });
        Inmune("InmuneRevive", 3000);
        Inmune("InmuneNivel", 2000);

        string[] tipos = { "Vida", "Carta", "Velocidad", "Especial", "Oro" };
        // Values run parallel to tipos: Vida gets 30, Velocidad gets 1.5, and the rest get 0.
        float[] valores = { 30, 0, 1.5f, 0, 0 };
        for (int i = 0; i < tipos.Length; i++)
        {
            // A per-iteration copy so each prefab's builder keeps its own index.
            int n = i;
            Pre("PowerUp" + tipos[i], g =>
            {
                // The index is cast to PowerUpController.PowerUpType, so the order of tipos
                // decides which type each prefab gets.
                Add<PowerUp>(g, p => { p.powerUpType = (PowerUpController.PowerUpType)n; p.valor = valores[n]; });
                Esfera(g, 0.3f, 0);
            });
        }

        for (int i = 0; i < 4; i++)
        {
            Pre("Personaje" + i, g =>
            {
                // The characters start in Caida. Ground and Revive lead to Movimiento, and Death
                // leads to Muerte.
                Anim(g, "Caida", "Ground>Movimiento", "Revive>Movimiento", "Death>Muerte");
                Modelo(g);
            });
        }
        for (int i = 0; i < 3; i++)
        {
            Pre("ModeloZombie" + i, g =>
            {
                // Each zombie model also gets a RandomTakenDamage behaviour on its TakenDamage
                // state.
                Anim(g, "Idle", "Idle>Idle").AddBehaviour("TakenDamage", ScriptableObject.CreateInstance<RandomTakenDamage>());
                Modelo(g);
            });
        }
        // Arguments are type, health, experience, damage, speed, stopping distance and radius: the
        // zombie is type 0 with 30 health, 10 exp, 10 damage, speed 1.2, stopping at 0.8, radius
        // 0.4.
        Pre("Zombie", g => Enemigo<ZombieEnemy>(g, 0, 30, 10, 10, 1.2f, 0.8f, 0.4f));
        Pre("Momia", g =>
        {
            var m = Enemigo<MomyEnemy>(g, 1, 40, 15, 25, 1.8f, 0.9f, 0.4f);
            m.explosionDistance = 1.5f;
            m.explosionEffectPrefab = P("Explosion");
            // The mummy gets a Rigidbody with gravity off. Its animated model sits on a child
            // object.
            Add<Rigidbody>(g, r => r.useGravity = false);
            GameObject modelo = Nuevo("Modelo", g.transform);
            Anim(modelo, "Idle");
            Modelo(modelo);
        });
        Pre("ZombieGigante", g =>
        {
            // The giant is type 2, with 200 health, 50 exp, 30 damage and speed 0.9. It stops at
            // 1.6, has radius 0.8 and attacks every 2500 ms.
            var z = Enemigo<ZombieEnemy>(g, 2, 200, 50, 30, 0.9f, 1.6f, 0.8f);
            z.isGiantZombie = true;
            z.msBetweenAttacks = 2500;
            GameObject modelo = Nuevo("Modelo", g.transform);
            Anim(modelo, "Idle", "Idle>Idle").AddBehaviour("TakenDamage", ScriptableObject.CreateInstance<DamageTaken>());
            Modelo(modelo);
        });

        // The hand card is built as a UI prefab. The card scripts follow as prefabs of their own,
        // each with a Droppable added after its script.
        PrefabUI("Carta", g => Carta(g, false));
        foreach (var carta in Cartas)
        {
            // A foreach variable is fresh on each iteration, so each lambda builds its own card.
            Pre(carta.Key, g => { carta.Value(g); g.AddComponent<Droppable>(); });
        }
    }

    static void PrefabUI(string nombre, Action<GameObject> hacer)
    {
        Prefabs[nombre] = FrameLoop.PrefabUI(nombre, hacer);
    }

    /// <summary>
    /// Shared by both bullet prefabs: a thin 0.2×0.2×0.4 box collider, the Sangre blood effect and
    /// speed 5.
    /// </summary>
    static void Bala(Projectile p)
    {
        p.boxCollider = Add<BoxCollider>(p.gameObject, b => b.size = new Vector3(0.2f, 0.2f, 0.4f));
        p.bloodEffect = P("Sangre");
        p.speed = 5;
    }

    static void Mina(string nombre, int dano, float distancia)
    {
        // Each mine prefab differs only in damage and blast distance, for example Mina with 30
        // damage at 1.5.
        Pre(nombre, g => Add<MineExplosion>(g, m => { m.damage = dano; m.explosionDistance = distancia; }));
    }

    static void Inmune(string nombre, float ms)
    {
        // Only the immunity time differs: 3000 ms after a revive and 2000 ms after a level-up.
        Pre(nombre, g => Add<Inmune>(g, c => { c.inmuneFX = P("FxInmune"); c.msImmuneActive = ms; c.soundFX = Clip("inmune"); }));
    }

    static T Enemigo<T>(GameObject g, int tipo, float vida, int exp, float dano, float velocidad, float parada, float radio) where T : EnemyIA
    {
        // Every enemy is tagged "Enemy" and gets a NavMeshAgent set to its speed and stopping
        // distance, a sphere collider and an AudioSource, before its own script.
        g.tag = "Enemy";
        Add<NavMeshAgent>(g, a => { a.speed = velocidad; a.stoppingDistance = parada; });
        Esfera(g, radio);
        g.AddComponent<AudioSource>();
        return Add<T>(g, e =>
        {
            e.tipoEnemigo = tipo;
            e.startingHealth = vida;
            e.experienceOnDeath = exp;
            e.damage = dano;
        });
    }

    // The card in the hand: frame Image, icon Image, title, slot Animator (triggers "1".."5"), Draggable.
    static void Carta(GameObject g, bool tutorial)
    {
        var r = (RectTransform)g.transform;
        // The card starts 2500 units to the left in the Fuera state; triggers "1" to "5" move it
        // into slots Hueco1 to Hueco5.
        r.anchoredPosition = new Vector2(-2500, 0);
        r.sizeDelta = new Vector2(1000, 1400);
        g.AddComponent<Image>();
        Anim(g, "Fuera", "1>Hueco1", "2>Hueco2", "3>Hueco3", "4>Hueco4", "5>Hueco5");
        // The tutorial's cards take the tutorial variant of Draggable.
        g.AddComponent(tutorial ? typeof(DraggableTutorial) : typeof(Draggable));
        Ui("Icono", g.transform, 0, 200, 800, 800, typeof(Image));
        Texto("Titulo", g.transform, 0, -500);
    }

    // One builder per card script (Card.cardScript names them), with its inspector values.
    static readonly Dictionary<string, Action<GameObject>> Cartas = new Dictionary<string, Action<GameObject>>
    {
        ["BloodPool"] = g => { g.AddComponent<AudioSource>(); Add<BloodPool>(g, c => { c.bloodEffectPrefab = P("CharcoSangre"); c.msExtraActivePerLevel = 500; }); },
        ["Bomb"] = g => Add<Bomb>(g, c => { c.explosionEffectPrefab = P("Explosion"); c.damage = 30; c.damagePerLevel = 10; c.explosionDistance = 4; }),
        ["BoomerangShot"] = g => Add<BoomerangShot>(g, c =>
        {
            c.projectilPrefab = P("BalaBoomerang").GetComponent<Projectile>(); c.soundFX = Clip("boomerang");
            c.damage = 20; c.damagePerLevel = 5; c.boomerangHits = 3; c.projectilSpeed = 4;
        }),
        ["CircularShoot"] = g => Add<CircularShoot>(g, c =>
        {
            c.projectilPrefab = P("Bala").GetComponent<Projectile>(); c.soundFX = Clip("circular");
            c.damage = 15; c.damagePerLevel = 5; c.projectilSpeed = 4;
        }),
        ["CrossShot"] = g => Add<CrossShot>(g, c =>
        {
            c.projectilPrefab = P("Bala").GetComponent<Projectile>(); c.audioFX = Clip("cruz");
            c.damage = 10; c.damagePerLevel = 3; c.projectilSpeed = 4;
        }),
        ["FireRing"] = g =>
        {
            g.AddComponent<Image>();
            // The fire ring is a child object of the card script.
            Add<FireRing>(g, c => c.fireRing = Nuevo("AnilloFuego", g.transform));
        },
        ["Inmune"] = g => Add<Inmune>(g, c => { c.inmuneFX = P("FxInmune"); c.msImmuneActivePerLevel = 500; c.soundFX = Clip("inmune"); }),
        ["LightingCloud"] = g => Add<LightingCloud>(g, c => { c.fxPrefab = P("Rayo"); c.clip = Clip("rayo"); c.damage = 20; c.damagePerLevel = 5; }),
        ["MassHold"] = g => g.AddComponent<MassHold>(),
        ["Mine"] = g => Add<Mine>(g, c => { c.minePrefab = P("Mina"); c.damage = 40; c.damagePerLevel = 10; c.soundFX = Clip("mina"); }),
        ["Novas"] = g => Add<Novas>(g, c => { c.minePrefab = P("Nova"); c.perLevel = 2; c.soundFX = Clip("nova"); }),
        ["OrbitSpawner"] = g => Add<OrbitSpawner>(g, c => { c.orbitPrefab = P("Orbitas"); c.perLevel = 2; }),
        ["PlasmaBombCard"] = g => Add<PlasmaBombCard>(g, c => { c.minePrefab = P("MinaPlasma"); c.damage = 60; }),
        ["PortalSpawner"] = g => Add<PortalSpawner>(g, c => { c.minePrefab = P("Portal"); c.usosPerLevel = 1; c.soundFX = Clip("portal"); }),
        ["PowerShoot"] = g => Add<PowerShoot>(g, c =>
        {
            c.projectilPrefab = P("Bala").GetComponent<Projectile>(); c.projectilSpeed = 4;
            c.damage = 60; c.damagePerLevel = 10; c.audioClip = Clip("potente");
        }),
        ["RapidFire"] = g => Add<RapidFire>(g, c => { c.msBetweenShootsInRapidFirePerLevel = 10; c.audioFX = Clip("rafaga"); }),
        ["Reflex"] = g => Add<Reflex>(g, c => { c.slowTimeFX = Clip("lento"); c.UpTimeFX = Clip("rapido"); }),
        ["Shield"] = g => Add<Shield>(g, c => { c.shieldFX = P("FxEscudo"); c.soundFX = Clip("escudo"); }),
        ["SpiralShoot"] = g => Add<SpiralShoot>(g, c =>
        {
            c.totalProjectiles = 36; c.totalProjectilesPêrLevel = 6; c.projectilPrefab = P("Bala").GetComponent<Projectile>();
            c.projectilSpeed = 4; c.soundFX = Clip("espiral"); c.damage = 10;
        }),
        ["Sprint"] = g => Add<Sprint>(g, c => c.speedAddedPerLevel = 0.5f),
        ["StaticSpawner"] = g => Add<StaticSpawner>(g, c => { c.minePrefab = P("OrbeEstatico"); c.perLevel = 1; c.soundFX = Clip("estatico"); }),
        ["Tornado"] = g => Add<Tornado>(g, c => { c.tornadoiPrefab = P("Torbellino"); c.soundFX = Clip("tornado"); }),
        ["AsaultUltimate"] = g => Add<AsaultUltimate>(g, c =>
        {
            c.projectilPrefab = P("Bala").GetComponent<Projectile>(); c.projectilSpeed = 4; c.damage = 20; c.soundFX = Clip("asalto");
        }),
        ["HeavyUltimate"] = g => Add<HeavyUltimate>(g, c => c.audioFX = Clip("pesado")),
        ["ScoutUltimate"] = g =>
        {
            g.AddComponent<AudioSource>();
            Add<ScoutUltimate>(g, c => c.bloodEffectPrefab = P("CharcoSangre"));
        },
        ["SniperUltimate"] = g => Add<SniperUltimate>(g, c =>
        {
            c.projectilPrefab = P("BalaBoomerang"); c.projectilSpeed = 6; c.damage = 100; c.boomerangHits = 3; c.audioFX = Clip("francotirador");
        }),
    };

    // ---- terrains ----

    static void Terreno(int id)
    {
        // Each terrain is a root object carrying its TerrainType id.
        GameObject t = Nuevo("Terreno" + Terrenos[id], null, typeof(TerrainType));
        t.GetComponent<TerrainType>().idAsociado = id;
        // All four terrains share the same four walls: two along x at -8.3 and 10.8, and two along
        // z at 4.8 and -8.8.
        Obstaculo(t, 1, new Vector3(-8.3f, 0.5f, -2.5f), new Vector3(1, 2, 14));
        Obstaculo(t, 2, new Vector3(10.8f, 0.5f, -2.5f), new Vector3(1, 2, 14));
        Obstaculo(t, 3, new Vector3(1.2f, 0.5f, 4.8f), new Vector3(20, 2, 1));
        Obstaculo(t, 4, new Vector3(1.2f, 0.5f, -8.8f), new Vector3(20, 2, 1));
        if (id == 0)
        {
            // the desert rock where no enemy may spawn
            Obstaculo(t, 5, new Vector3(-5, 0.5f, -1), new Vector3(0.8f, 1, 0.8f));
        }
    }

    static void Obstaculo(GameObject terreno, int n, Vector3 posicion, Vector3 tamano)
    {
        GameObject o = En(Nuevo("Obstaculo" + n, terreno.transform, typeof(MeshRenderer)), posicion.x, posicion.y, posicion.z);
        // Tagged "Obstacle" and given a box collider of the given size.
        o.tag = "Obstacle";
        Add<BoxCollider>(o, b => b.size = tamano);
    }

    // ---- the game scene (and the tutorial, which is the same scene with its guide) ----

    static void Juego(bool tutorial)
    {
        // Clearing means the buttons of a scene built earlier drop out; only this scene's buttons
        // can be pressed.
        Botones.Clear();

        // sound objects
        Nuevo("Audio", null, typeof(AudioSource)).tag = "Audio";
        GameObject musica = Nuevo("Musica", null, typeof(AudioSource));
        musica.GetComponent<AudioSource>().clip = Clip("musica");
        musica.GetComponent<AudioSource>().loop = true;
        Add<FadeSound>(musica, f => f.fadeType = FadeSound.Fade.In);
        Add<UiFX>(Nuevo("UiFX", null, typeof(AudioSource)), u =>
        {
            u.normalClick = Clip("click"); u.heavyClick = Clip("clickFuerte"); u.purchaseClip = Clip("compra");
            u.fireworksClip = Clip("fuegos"); u.cheers = Clip("vitores"); u.closeTransition = Clip("cerrar"); u.openTransition = Clip("abrir");
        });
        // The bullet pool is found by its tag.
        Add<PoolObject>(Nuevo("PoolBalas", null), p => p.prefab = P("Bala")).tag = "FirePoolObject";

        // the commander, dropping in from above
        GameObject comandante = En(Nuevo("Comandante", null, typeof(Rigidbody)), 0, 5, 0);
        comandante.tag = "Player";
        Esfera(comandante, 0.5f);
        Gun gun = Add<Gun>(comandante, g => g.projectile = P("Bala").GetComponent<Projectile>());
        // Muzzle, skill start point and player target are found by their tags.
        En(Nuevo("GunMuzzle", comandante.transform), 0, 0.5f, 0.6f).tag = "GunMuzzle";
        Nuevo("SkillStartPoint", comandante.transform).tag = "SkillStartPoint";
        Nuevo("PlayerTarget", comandante.transform).tag = "PlayerTarget";
        GameObject fxNivel = Nuevo("FxSubirNivel", comandante.transform);
        // Both effect children start hidden.
        fxNivel.SetActive(false);
        GameObject fxSuelo = Nuevo("FxSuelo", comandante.transform);
        fxSuelo.SetActive(false);
        // The tutorial uses its own subclass; both receive the same fields below.
        ComandanteIA ia = tutorial ? comandante.AddComponent<ComandanteIATutorial>() : comandante.AddComponent<ComandanteIA>();
        ia.inmumeRevive = P("InmuneRevive");
        ia.inmuneLevelUp = P("InmuneNivel");
        ia.personajes = new[] { P("Personaje0"), P("Personaje1"), P("Personaje2"), P("Personaje3") };
        ia.gettingHurtAudioFX = Sonidos("SonidoDolor", comandante.transform);
        ia.dieAudioFX = Sonidos("SonidoMuerte", comandante.transform);
        ia.bloodFX = P("Sangre");
        ia.bloodFXPoint = En(Nuevo("PuntoSangre", comandante.transform), 0, 1, 0).transform;
        ia.groundFX = fxSuelo;
        // in the tutorial the gun waits for its step
        gun.enabled = !tutorial;

        // The camera sits 8 up and 7 back, tilted 50° down, following the commander.
        Add<CameraMoveTest>(En(Nuevo("Camara", null), 0, 8, -7), c => { c.player = comandante.transform; c.height = 8; c.distance_max = 9; })
            .transform.rotation = Quaternion.Euler(50, 0, 0);

        // the canvas: positions are screen pixels (1920 x 1080, origin bottom left)
        GameObject canvas = Ui("Canvas", null, 0, 0, 1920, 1080, typeof(Canvas), typeof(GraphicRaycaster));
        Transform lienzo = canvas.transform;
        // The play area spans y 220 to 1080, above the hand and joystick. It is where Consola.Usar
        // drops dragged cards.
        GameObject zonaJuego = Ui("ZonaJuego", lienzo, 960, 650, 1920, 860, typeof(Image));

        GameObject panelIzq = Ui("PanelIzquierdo", lienzo, 300, 960, 560, 220);
        Slider hp = Barra("BarraVida", panelIzq.transform, 0, 50);
        Slider exp = Barra("BarraExp", panelIzq.transform, 0, -20);
        TextMeshProUGUI nivel = Texto("Nivel", panelIzq.transform, -240, -20);
        GameObject puntos = Ui("Puntuacion", lienzo, 960, 1030, 400, 60);
        TextMeshProUGUI puntosTxt = Texto("Texto", puntos.transform, 0, 0);
        GameObject combo = Ui("Combo", lienzo, 1700, 1000, 300, 80);
        TextMeshProUGUI comboTxt = Texto("Texto", combo.transform, 0, 0, "X0");
        GameObject barraUlt = Ui("BarraUltimate", lienzo, 1700, 500, 80, 400);
        Slider especial = Barra("Barra", barraUlt.transform, 0, 0);
        GameObject contUlt = Ui("ContenedorUltimate", lienzo, 1700, 250, 200, 280);
        GameObject iconoUlt = Ui("UltimateIcono", lienzo, 1700, 760, 150, 210, typeof(Image));
        iconoUlt.AddComponent(tutorial ? typeof(DraggableTutorial) : typeof(Draggable));
        Ui("Icono", iconoUlt.transform, 0, 30, 120, 120, typeof(Image));
        Texto("Titulo", iconoUlt.transform, 0, -80);

        GameObject baraja = Ui("Baraja", lienzo, 960, 110, 5000, 1400);
        // Scaled to 0.15, so a 1000×1400 card shows as 150×210 pixels. Slot x positions -2500 to
        // 2500 become -375 to 375 px around the centre at 960.
        baraja.transform.localScale = new Vector3(0.15f, 0.15f, 1);
        GameObject joystick = Ui("Joystick", lienzo, 260, 240, 300, 300, typeof(Image));

        // the GameController object and its sibling controllers
        GameObject gcObj = Nuevo("GameController", null, typeof(AudioSource));
        GameController gc = gcObj.AddComponent<GameController>();
        EnemyController enemigos = Add<EnemyController>(gcObj, e =>
        {
            e.enemyArray = new[] { P("Zombie"), P("Momia"), P("ZombieGigante") };
            e.zombieModelsArray = new[] { P("ModeloZombie0"), P("ModeloZombie1"), P("ModeloZombie2") };
            e.zombieSpawner = Sonidos("SonidoZombies", gcObj.transform);
            e.zombieDeath = Sonidos("SonidoMuerteZombie", gcObj.transform);
            e.playerTransform = comandante.transform;
            e.giantZombiePorcentaje = 90;
            e.momiaPorcentaje = 75;
        });
        // enemies start when the commander's landing is over
        enemigos.enabled = false;
        // the clouds read their saved flag in Start, before the mini-tutorial turns them on
        Add<CloudsControllers>(gcObj, c => c.cloudsArray = new[] { P("Nube") });
        MiniTutorialController mini = gcObj.AddComponent<MiniTutorialController>();
        // the only rewarded ad of the game scene is the revive
        Add<AdsManager>(gcObj, a => a.adType = AdsManager.AdType.revive);
        Add<ScoreController>(gcObj, s => s.scoreTxt = puntosTxt);
        gcObj.AddComponent<MissionController>();
        gcObj.AddComponent<AnalitycsController>();
        Add<PowerUpController>(gcObj, p =>
        {
            p.powerUps = new[] { P("PowerUpVida"), P("PowerUpCarta"), P("PowerUpVelocidad"), P("PowerUpEspecial"), P("PowerUpOro") };
            p.powerUpPickedFX = Nuevo("SonidoPowerUp", gcObj.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        });
        Add<SpecialSkillController>(gcObj, s =>
        {
            s.specialSkillSlider = especial;
            s.SpecialGameObject = iconoUlt;
            s.SpecialContainer = contUlt;
            s.skillReady = Clip("ultimateListo");
            // the tutorial's one zombie fills the bar
            s.fillAmountPerKill = tutorial ? 1 : 0.1f;
        });
        Add<ComboController>(gcObj, c => { c.msMaxTimeBetweenKills = 1500; c.texto = comboTxt; });
        LogrosController logros = gcObj.AddComponent<LogrosController>();
        if (!tutorial)
        {
            // Only a real game gets a deck. The tutorial's hand is the guide's prepared one, which
            // Consola.Mano falls back to.
            Add<DeckController>(gcObj, d => { d.msBetweenCards = 3000; d.CardPrefab = P("Carta"); d.barajaContent = baraja; });
        }
        Add<PerkController>(gcObj, p =>
        {
            p.upTime = Clip("subida"); p.mineSFX = Clip("mina"); p.bombSFX = Clip("bomba"); p.tornadoFX = Clip("tornado"); p.staticOrbFX = Clip("orbe");
            p.FxCommanderGameObject = fxNivel;
            p.minePrefab = P("Mina"); p.minePlasmaPrefab = P("MinaPlasma"); p.minePoisonPrefab = P("MinaVeneno");
            p.tornadoPrefab = P("Torbellino"); p.staticOrbPrefab = P("OrbeEstatico"); p.explosionEffectPrefab = P("Explosion");
        });
        Add<SkillsFX>(gcObj, s =>
        {
            s.bombFX = Clip("bomba"); s.holdFX = Clip("parar"); s.mineStartFX = Clip("minaPuesta"); s.orbitSpawnerFX = Clip("orbitas"); s.sprintFX = Clip("sprint");
        });
        gcObj.AddComponent<EscenarioController>();
        gcObj.AddComponent<GameModeController>();
        ScreenManager pantallas = gcObj.AddComponent<ScreenManager>();

        gc.expSlider = exp;
        gc.expText = nivel;
        gc.hpSlider = hp;
        gc.FxGameObject = fxNivel;
        gc.musicAS = musica.GetComponent<AudioSource>();
        gc.deathMusic = Clip("musicaMuerte");
        gc.spawnObjectTest = P("Zombie");

        // level-up talents: the group starts hidden, the panel inside it is active
        GameObject grupoTalentos = Ui("GrupoTalentos", lienzo, 960, 540, 1920, 1080);
        grupoTalentos.SetActive(false);
        GameObject panelTalentos = Ui("PanelTalentos", grupoTalentos.transform, 0, 0, 1200, 800, typeof(Image));
        Anim(panelTalentos, "Visible", "PerkEnter>Visible");
        PerkSelectManager talentos = panelTalentos.AddComponent<PerkSelectManager>();
        talentos.imagenesPerks = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            int n = i;
            // Buttons Talento1 to Talento4 sit at x -450, -150, 150 and 450 and pass the 0-based
            // index to MostrarPerk. So `perk 1` shows perk 0.
            talentos.imagenesPerks[i] = Boton("Talento" + (i + 1), panelTalentos.transform, -450 + 300 * i, 150, () => talentos.MostrarPerk(n), 200, 200)
                .GetComponent<Image>();
        }
        talentos.tituloText = Texto("Titulo", panelTalentos.transform, 0, -50);
        talentos.descripcionText = Texto("Descripcion", panelTalentos.transform, 0, -150);
        // Confirms whichever perk was shown last.
        Boton("Elegir", panelTalentos.transform, 0, -300, talentos.SeleccionarPerk);
        gc.perkGroup = grupoTalentos;

        GameObject dialogo = Panel("DialogoRevivir", lienzo, false, typeof(DialogRevive));
        DialogRevive revive = dialogo.GetComponent<DialogRevive>();
        Texto("Pregunta", dialogo.transform, 0, 150, "Watch an ad to come back to life?");
        // The two revive answers go to DialogRevive.
        Boton("Revivir", dialogo.transform, -200, -150, revive.Aceptar);
        Boton("Rendirse", dialogo.transform, 200, -150, revive.Rechazar);
        gc.dialogRevive = revive;

        GameObject revivido = Panel("InfoRevivido", lienzo, false);
        Texto("Texto", revivido.transform, 0, 150, "You are back!");
        // Continuing hides the panel and then unpauses the game.
        Boton("Continuar", revivido.transform, 0, -150, () => { revivido.SetActive(false); gc.Unpause(); });
        gc.reviveDialog = revivido;

        GameObject final = Panel("PanelFinal", lienzo, false, typeof(EndGamePanel));
        EndGamePanel panelFinal = final.GetComponent<EndGamePanel>();
        panelFinal.scoreText = Texto("Puntuacion", final.transform, 0, 200);
        panelFinal.dineroText = Texto("Dinero", final.transform, 0, 100);
        panelFinal.misionCompletadaObject = Texto("Mision", final.transform, 0, 0, "Mission completed!").gameObject;
        Boton("JugarOtraVez", final.transform, 0, -250, pantallas.NuevaPartida);
        gc.endGamePanelController = final;

        GameObject pausa = Panel("MenuPausa", lienzo, false);
        Texto("Texto", pausa.transform, 0, 150, "Paused");
        // Resuming unpauses the game first, then hides the menu.
        Boton("Reanudar", pausa.transform, 0, -150, () => { gc.Unpause(); pausa.SetActive(false); });
        gc.pauseMenuObject = pausa;

        GameObject miniTuto = Panel("MiniTutorial", lienzo, false);
        string[] avisos = { "Power-ups drop now: walk over them!", "Mummies are coming: they explode next to you!",
            "Clouds appear in the arena: walk into them!", "A giant zombie is coming: it hits hard and far!" };
        var paginas = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The four notice pages start hidden; the mini-tutorial switches on the one it needs,
            // and Entendido closes it.
            paginas[i] = Texto("Aviso" + i, miniTuto.transform, 0, 100, avisos[i]).gameObject;
            paginas[i].SetActive(false);
        }
        Boton("Entendido", miniTuto.transform, 0, -200, mini.QuitarMiniTutorial);
        mini.tutorialGameObject = miniTuto;
        mini.powerUpGameObject = paginas[0];
        mini.momiaGameObject = paginas[1];
        mini.cloudGameObject = paginas[2];
        mini.giantZombieGameObject = paginas[3];

        GameObject toast = Ui("Toast", lienzo, 960, 300, 1200, 100, typeof(AnimatorUIManager));
        AnimatorUIManager avisosUi = toast.GetComponent<AnimatorUIManager>();
        avisosUi.toastText = Texto("Texto", toast.transform, 0, 0);
        // The toast starts hidden; trigger Toast shows it.
        avisosUi.toastAnimator = Anim(toast, "Oculto", "Toast>Mostrar");

        GameObject panelLogro = Panel("PanelLogro", lienzo, false, typeof(LogroPanel));
        LogroPanel logro = panelLogro.GetComponent<LogroPanel>();
        logro.tituloText = Texto("Titulo", panelLogro.transform, 0, 200);
        logro.descripcionText = Texto("Descripcion", panelLogro.transform, 0, 100);
        logro.recompensaText = Texto("Recompensa", panelLogro.transform, 0, 0);
        // OK fires the Cerrar trigger to reach Idle instead of deactivating the panel; Again
        // brings it back to Mostrar.
        Animator animLogro = Anim(panelLogro, "Mostrar", "Cerrar>Idle", "Again>Mostrar");
        Boton("OkLogro", panelLogro.transform, 0, -250, () => animLogro.SetTrigger("Cerrar"));
        logros.logroPanel = logro;
        logros.panelAnimator = animLogro;

        if (tutorial)
        {
            Add<VirtualJoystickTutorial>(joystick);
            Guia(lienzo, gc, joystick, baraja, panelIzq, new[] { exp.gameObject, nivel.gameObject }, barraUlt, contUlt, puntos, combo,
                zonaJuego, grupoTalentos);
        }
        else
        {
            joystick.AddComponent<VirtualJoystick>();
        }

        // gamepad cursor, drawn last (on top)
        GameObject cursor = Ui("Cursor", lienzo, 960, 540, 40, 40, typeof(Image));
        GameObject flecha = Ui("Flecha", cursor.transform, 0, 0, 40, 40, typeof(Image));
        flecha.SetActive(false);
        // The cursor raycasts through the canvas's GraphicRaycaster. Its arrow starts hidden, and
        // Consola reports the cursor only while the arrow is active.
        Add<JoystickCursor>(cursor, j => { j.gr = canvas.GetComponent<GraphicRaycaster>(); j.cursorImage = flecha.GetComponent<Image>(); });
    }

    // The tutorial's guide: the overlay that takes screen touches, its text and the parts it shows one by one.
    static void Guia(Transform lienzo, GameController gc, GameObject joystick, GameObject baraja, GameObject panelIzq, GameObject[] exp,
        GameObject barraUlt, GameObject contUlt, GameObject puntos, GameObject combo, GameObject zonaJuego, GameObject talentos)
    {
        // A full-screen overlay with an EventTrigger, so a tap anywhere reaches the guide.
        GameObject guia = Ui("Tutorial", lienzo, 960, 540, 1920, 1080, typeof(Image), typeof(EventTrigger));
        TutorialManager tm = Nuevo("TutorialManager", null).AddComponent<TutorialManager>();
        var toque = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
        toque.callback.AddListener(_ => tm.ScreenTouched());
        guia.GetComponent<EventTrigger>().triggers.Add(toque);
        // Registered by hand because it is not made through Boton; `tap` presses it.
        Botones["Pantalla"] = guia;
        tm.textoUI = Texto("Texto", guia.transform, 0, 300);
        // The guide starts Cerrado. Its triggers move it to the joystick or the hand, or open and
        // close it.
        tm.tutorialAnimator = Anim(guia, "Cerrado", "MoveToJoystick>Joystick", "Close>Cerrado", "Open>Abierto", "MoveForBaraja>Baraja");
        tm.TutorialGameObject = guia;
        tm.joyStick = joystick;
        joystick.GetComponent<VirtualJoystickTutorial>().manager = tm;
        tm.baraja = baraja;
        tm.leftPanel = panelIzq;
        tm.ExpGameObjects = exp;
        tm.ultimateSkillbar = barraUlt;
        tm.ultimateSkillContainer = contUlt;
        tm.scoreGameObject = puntos;
        tm.comboGameObjectK = combo;
        tm.PlayableGameObjects = new[] { zonaJuego };
        tm.talentSelectGameobject = talentos;

        // the hand holds five ready cards
        for (int i = 0; i < cartasTutorial.Length; i++)
        {
            // The cards are named "0" to "4", the slot names Consola.Carta and Estado look for.
            // Their zero size is replaced by Carta's 1000×1400.
            GameObject carta = Ui(i.ToString(), baraja.transform, 0, 0, 0, 0);
            Carta(carta, true);
            ((RectTransform)carta.transform).anchoredPosition = new Vector2(-2500 + 1250 * i, 0);
            carta.GetComponentInChildren<TextMeshProUGUI>().text = cartasTutorial[i];
            // Each card's script sits on a child named after the card and gets DroppableTutorial
            // in place of Droppable.
            GameObject script = Nuevo(cartasTutorial[i], carta.transform);
            Cartas[cartasTutorial[i]](script);
            script.AddComponent<DroppableTutorial>();
        }
        // Everything the guide reveals starts hidden. Until it is shown, Consola sees an empty
        // hand and `tap` finds no overlay.
        foreach (GameObject go in new[] { guia, joystick, baraja, panelIzq, exp[0], exp[1], barraUlt, contUlt, puntos, combo })
        {
            go.SetActive(false);
        }
    }
}
