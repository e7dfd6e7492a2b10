// The start: runs the app on the stand-in phone in the console. It prints the screen, then reads
// lines: a label to tap, "back" or "start", printing the screen after each.
using System;
using System.Windows;

namespace PhoneHost
{
    static class Program
    {
        static void Main()
        {
            var phone = new Phone(typeof(WhatWomenMean.App).Assembly, Environment.GetEnvironmentVariable("PHONE_STORE") ?? "IsolatedStore");
            phone.Launch();
            Console.WriteLine(phone.Screen());
            string line;
            while (!phone.Ended && (line = Console.ReadLine()) != null)
            {
                if (line == "back")
                    phone.Back();
                else if (line == "start")
                    phone.Start();
                else
                    phone.Tap(line);
                Console.WriteLine();
                Console.WriteLine(phone.Screen());
            }
            phone.Close();
        }
    }
}
