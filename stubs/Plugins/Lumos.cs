// Stand-in for Lumos, an analytics and feedback web service: events and the feedback dialog are
// written to standard output instead of being sent.
using System;
using System.Globalization;
using UnityEngine;

public static class Lumos
{
    public static void Event(string name, float value)
    {
        Console.WriteLine("Lumos event: " + name + " " + value.ToString("0.###", CultureInfo.InvariantCulture));
    }
}

public static class LumosFeedback
{
    public static GUISkin skin;

    public static void ShowDialog()
    {
        Console.WriteLine("Lumos feedback dialog opened");
    }
}
