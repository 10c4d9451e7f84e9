/*
 * Starts the program on an STA thread by handing its command-line arguments to a
 * GenericSetup.Program instance.
 */
using System;
using System.Collections.Generic;

using GenericSetup;
using GenericSetup.EventHandlers;

namespace YT002
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Passes no event handlers; the cast gives the null argument a type.
            _program.Run(args, (Dictionary<string, IBaseEventHandler>)null);
        }

        static IProgram _program = new GenericSetup.Program();

    }
}
