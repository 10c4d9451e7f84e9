// Stand-in for GenericSetup, the maker's shared setup engine (a whole host program that is not
// rebuilt here). It only reports what a carrier hands it, so that the carrier can start.
using System;
using System.Collections.Generic;
using GenericSetup.EventHandlers;

namespace GenericSetup.EventHandlers
{
    public interface IBaseEventHandler
    {
    }
}

namespace GenericSetup
{
    public interface IProgram
    {
        void Run(string[] args, Dictionary<string, IBaseEventHandler> handlers);
    }

    public class Program : IProgram
    {
        public void Run(string[] args, Dictionary<string, IBaseEventHandler> handlers)
        {
            Console.WriteLine("GenericSetup stand-in: {0} argument(s)", args.Length);
            foreach (string arg in args)
            {
                Console.WriteLine("  " + arg);
            }

            Console.WriteLine("custom event handlers: {0}", handlers == null ? 0 : handlers.Count);
        }
    }
}
