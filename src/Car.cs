/*
 * Keeps one car's fixed base stats and works out its upgraded stats from levels saved in the
 * player-prefs store. Each saved property goes through Get or Set, whose CallerMemberName key
 * joins the car's name to the property name, so car 1's speed level is stored as "Car1SpeedLevel".
 * Current values add level times step to the base, Next values add one more step, and upgrade
 * prices index GameData's tables by the current level.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class Car
{
    /// <summary>
    /// Levels run from 0 to TopLevel. The price tables hold four entries, for levels 0 to 3, so the
    /// NextXCoins properties are read only while the matching XMax is false.
    /// </summary>
    public const int TopLevel = 4;
    const int SpeedStep = 5, BrakeStep = 1, FuelStep = 1, AccStep = 1;

    public int id;
    public string name;
    public int price;
    public Color color;
    readonly int speed, brake, fuel, acc;

    public Car(int id, int price, int speed, int brake, int fuel, int acc)
    {
        this.id = id;
        name = "Car" + id;
        this.price = price;
        this.speed = speed;
        this.brake = brake;
        this.fuel = fuel;
        this.acc = acc;
        // The colour is read once here, under the bare car name, and defaults to white.
        color = PreviewLabs.PlayerPrefs.GetColor(name, Color.white);
    }

    // Saved under the car's name; a car whose price is 0 starts unlocked.
    public bool Locked { get { return Get(price == 0 ? 0 : 1) == 1; } set { Set(value ? 1 : 0); } }
    public int SpeedLevel { get { return Get(0); } set { Set(value); } }
    public int BrakeLevel { get { return Get(0); } set { Set(value); } }
    public int FuelLevel { get { return Get(0); } set { Set(value); } }
    public int AccLevel { get { return Get(0); } set { Set(value); } }

    /// <summary>
    /// Example: car 1 has base 160. At SpeedLevel 2 this gives 170, NextMaxSpeed gives 175, and
    /// NextSpeedCoins is maxspeed[2] = 2400.
    /// </summary>
    public int CurrentMaxSpeed { get { return speed + SpeedLevel * SpeedStep; } }
    public int NextMaxSpeed { get { return CurrentMaxSpeed + SpeedStep; } }
    public int NextSpeedCoins { get { return GameData.maxspeed[SpeedLevel]; } }
    public bool SpeedMax { get { return SpeedLevel == TopLevel; } }

    public int CurrentBrake { get { return brake + BrakeLevel * BrakeStep; } }
    public int NextBrake { get { return CurrentBrake + BrakeStep; } }
    public int NextBrakeCoins { get { return GameData.brake[BrakeLevel]; } }
    public bool BrakeMax { get { return BrakeLevel == TopLevel; } }

    public int CurrentFuel { get { return fuel + FuelLevel * FuelStep; } }
    public int NextFuel { get { return CurrentFuel + FuelStep; } }
    public int NextFuelCoins { get { return GameData.fuel[FuelLevel]; } }
    public bool FuelMax { get { return FuelLevel == TopLevel; } }

    public int CurrentAcc { get { return acc + AccLevel * AccStep; } }
    public int NextAcc { get { return CurrentAcc + AccStep; } }
    public int NextAccCoins { get { return GameData.acc[AccLevel]; } }
    public bool AccMax { get { return AccLevel == TopLevel; } }

    int Get(int defaultValue, [CallerMemberName] string key = null)
    {
        return PreviewLabs.PlayerPrefs.GetInt(name + key, defaultValue);
    }

    void Set(int value, [CallerMemberName] string key = null)
    {
        PreviewLabs.PlayerPrefs.SetInt(name + key, value);
    }
}
