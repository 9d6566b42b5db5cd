// Stand-in for the NX Open API (not NX), host side: answers UFUi.DisplayMenu. A test queues the
// answers (1 = back, 2 = cancel, 5.. = item); with none queued a person answers on the console
// (end of input = cancel). Every menu shown is kept, title first, then its items.
using System;
using System.Collections.Generic;

namespace NXOpen.StandIn
{
    public static class Menu
    {
        public static readonly Queue<int> Answers = new Queue<int>();

        public static readonly List<string[]> Shown = new List<string[]>();

        internal static int Answer(string title, string[] items)
        {
            string[] shown = new string[items.Length + 1];
            shown[0] = title;
            Array.Copy(items, 0, shown, 1, items.Length);
            Shown.Add(shown);
            if (Answers.Count > 0)
                return Answers.Dequeue();

            Console.WriteLine(title);
            for (int i = 0; i < items.Length; i++)
                Console.WriteLine("  {0,2}: {1}", i + 5, items[i]);
            Console.WriteLine("   1: Back   2: Cancel");
            while (true)
            {
                Console.Write("Answer: ");
                string line = Console.ReadLine();
                if (line == null)
                    return 2;
                int answer;
                if (int.TryParse(line.Trim(), out answer))
                    return answer;
            }
        }
    }
}
