// Stand-in for Opencoding's debug console command handlers: keeps the registered [CommandHandler] methods and runs typed lines through them, printing the result or an error line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Opencoding.CommandHandlerSystem
{
    public static class CommandHandlers
    {
        private static readonly Dictionary<string, MethodInfo> _commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

        public static void RegisterCommandHandlers(Type type)
        {
            foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
            {
                var attribute = method.GetCustomAttribute<CommandHandlerAttribute>();
                if (attribute != null)
                {
                    _commands[attribute.Name ?? method.Name] = method;
                }
            }
        }

        public static bool Execute(string line)
        {
            var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return false;
            }
            MethodInfo method;
            if (!_commands.TryGetValue(words[0], out method))
            {
                Debug.LogError("Unknown command: " + words[0]);
                return false;
            }
            var parameters = method.GetParameters();
            if (parameters.Length != words.Length - 1)
            {
                Debug.LogError(words[0] + " takes " + parameters.Length + " argument(s), got " + (words.Length - 1));
                return false;
            }
            var arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                try
                {
                    arguments[i] = Convert.ChangeType(words[i + 1], parameters[i].ParameterType, CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    Debug.LogError(words[0] + ": '" + words[i + 1] + "' is not a " + parameters[i].ParameterType.Name + " (" + parameters[i].Name + ")");
                    return false;
                }
            }
            object result;
            try
            {
                result = method.Invoke(null, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(words[0] + " failed: " + e.InnerException);
                return false;
            }
            if (method.ReturnType != typeof(void))
            {
                Debug.Log(result);
            }
            return true;
        }
    }
}
