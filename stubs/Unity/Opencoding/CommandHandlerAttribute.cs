// Stand-in for Opencoding's [CommandHandler]: marks a static method as a debug console command, under Name (else the method's name).
using System;

namespace Opencoding.CommandHandlerSystem
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandHandlerAttribute : Attribute
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
