// The start: Unity loads the first scene and calls the scripts; this does that part and no more, then
// reads typed commands, one a line (see README).
using System;

public static class Program
{
    public static void Main()
    {
        Game.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Game.Do(line))
                break;
    }
}
