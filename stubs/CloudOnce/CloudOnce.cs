// Plain stand-in for the CloudOnce sign-in / cloud-save plug-in and the classes it generates for this game
// (CloudVariables, Achievements), written from the game's calls (not the vendor's code). Nothing is signed in or synced:
// the values live locally in the PlayerPrefs stand-in under "CloudOnce.<key>", and Cloud.Storage.Save writes that file.
using UnityEngine;

namespace CloudOnce
{
    // How a value is merged with the cloud copy; there is no cloud copy here, so it is only kept.
    public enum PersistenceType { Latest, Highest }

    public static class Cloud
    {
        public static class Storage
        {
            public static void Save() { PlayerPrefs.Save(); }
        }
    }

    public static class CloudVariables
    {
        static readonly CloudPrefs.CloudInt rankC = new CloudPrefs.CloudInt("rank", PersistenceType.Highest, 1);
        static readonly CloudPrefs.CloudInt vecesJugadasC = new CloudPrefs.CloudInt("vecesJugadas", PersistenceType.Highest, 0);

        public static int rank { get => rankC.Value; set => rankC.Value = value; }
        public static int vecesJugadas { get => vecesJugadasC.Value; set => vecesJugadasC.Value = value; }
    }

    public class UnifiedAchievement
    {
        readonly string id;

        public UnifiedAchievement(string id) { this.id = id; }

        // Recorded as 1 under "CloudOnce.Achievement.<id>".
        public void Unlock()
        {
            PlayerPrefs.SetInt("CloudOnce.Achievement." + id, 1);
            System.Console.WriteLine("Achievement unlocked: " + id);
        }
    }

    public static class Achievements
    {
        public static readonly UnifiedAchievement Dontfear = new UnifiedAchievement("Dontfear");
        public static readonly UnifiedAchievement BANK_DIRECTOR = new UnifiedAchievement("BANK_DIRECTOR");
        public static readonly UnifiedAchievement ZOMBIE_KILLER = new UnifiedAchievement("ZOMBIE_KILLER");
        public static readonly UnifiedAchievement MUMMY_KILLER = new UnifiedAchievement("MUMMY_KILLER");
        public static readonly UnifiedAchievement DAVID_KILLER = new UnifiedAchievement("DAVID_KILLER");
        public static readonly UnifiedAchievement MORE_POWER = new UnifiedAchievement("MORE_POWER");
        public static readonly UnifiedAchievement SCORE_MASTER = new UnifiedAchievement("SCORE_MASTER");
        public static readonly UnifiedAchievement COMBO_WOMBO = new UnifiedAchievement("COMBO_WOMBO");
        public static readonly UnifiedAchievement RUNNER = new UnifiedAchievement("RUNNER");
        public static readonly UnifiedAchievement SKILL_MASTER = new UnifiedAchievement("SKILL_MASTER");
        public static readonly UnifiedAchievement ULTIMATE_MAN = new UnifiedAchievement("ULTIMATE_MAN");
        public static readonly UnifiedAchievement UPGRADE_THE_GAME = new UnifiedAchievement("UPGRADE_THE_GAME");
        public static readonly UnifiedAchievement SKILL_GOD = new UnifiedAchievement("SKILL_GOD");
        public static readonly UnifiedAchievement FANTASTIC_FOUR = new UnifiedAchievement("FANTASTIC_FOUR");
        public static readonly UnifiedAchievement RANK_MAKER = new UnifiedAchievement("RANK_MAKER");
        public static readonly UnifiedAchievement LEVEL_UP_AGAIN = new UnifiedAchievement("LEVEL_UP_AGAIN");
        public static readonly UnifiedAchievement TRULY_SURVIVOR = new UnifiedAchievement("TRULY_SURVIVOR");
        public static readonly UnifiedAchievement ZOMBIE_FESTIVAL = new UnifiedAchievement("ZOMBIE_FESTIVAL");
        public static readonly UnifiedAchievement GIVE_ME_POWER = new UnifiedAchievement("GIVE_ME_POWER");
        public static readonly UnifiedAchievement THAT_CLOUD = new UnifiedAchievement("THAT_CLOUD");
    }
}

namespace CloudOnce.CloudPrefs
{
    public class CloudInt
    {
        readonly string key;
        readonly int defaultValue;

        public CloudInt(string key, PersistenceType persistenceType, int defaultValue)
        {
            this.key = "CloudOnce." + key;
            this.defaultValue = defaultValue;
        }

        public int Value
        {
            get => PlayerPrefs.GetInt(key, defaultValue);
            set => PlayerPrefs.SetInt(key, value);
        }
    }

    public class CloudBool
    {
        readonly CloudInt stored;

        public CloudBool(string key, PersistenceType persistenceType, bool defaultValue)
        {
            stored = new CloudInt(key, persistenceType, defaultValue ? 1 : 0);
        }

        public bool Value
        {
            get => stored.Value != 0;
            set => stored.Value = value ? 1 : 0;
        }
    }
}

// The game's scripts also name these as `CloudPrefs.CloudInt` / `CloudPrefs.CloudBool` with only `using CloudOnce;`,
// which C# resolves through a type, not a namespace: this global class gives them that name.
public static class CloudPrefs
{
    public class CloudInt : CloudOnce.CloudPrefs.CloudInt
    {
        public CloudInt(string key, CloudOnce.PersistenceType persistenceType, int defaultValue)
            : base(key, persistenceType, defaultValue) { }
    }

    public class CloudBool : CloudOnce.CloudPrefs.CloudBool
    {
        public CloudBool(string key, CloudOnce.PersistenceType persistenceType, bool defaultValue)
            : base(key, persistenceType, defaultValue) { }
    }
}
