/*
 * Builds the level and steps one frame so its scripts wake and start, then runs each input line as
 * a command until input ends.
 */
using System;
using UnityEngine;

Level.Build();
Engine.Step();
Console.WriteLine(Level.Status());
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Console.WriteLine(Level.Command(line));
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("commands: mouse X Y | down | up | key K (a, s, d, escape) | wait S");
    }
}
