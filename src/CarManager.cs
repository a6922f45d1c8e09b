/*
 * Keeps the one shared list of three cars and the car on show, both created on first access with
 * car 0 shown. GetNextCar and GetPreCar move currentCar round the list by id, which relies on each
 * car's id equalling its index.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarManager
{
    static CarManager instance;
    public static CarManager Instance
    {
        get
        {
            if (instance == null)
                instance = new CarManager();
            return instance;
        }
    }

    // id, price, base speed, brake, fuel, acc
    public List<Car> cars = new List<Car>
    {
        new Car(0, 0, 140, 10, 4, 4),
        new Car(1, 5000, 160, 12, 5, 5),
        new Car(2, 15000, 180, 14, 6, 6),
    };
    public Car currentCar;
    public Color currentColor;

    CarManager()
    {
        currentCar = cars[0];
    }

    public Car GetNextCar()
    {
        currentCar = cars[(currentCar.id + 1) % cars.Count];
        return currentCar;
    }

    public Car GetPreCar()
    {
        // Adding Count before the modulo keeps the index non-negative: from car 0, (0 + 3 - 1) % 3
        // = 2 wraps to the last car.
        currentCar = cars[(currentCar.id + cars.Count - 1) % cars.Count];
        return currentCar;
    }
}
