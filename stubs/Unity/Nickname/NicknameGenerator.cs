// Stand-in for Rensatix's NicknameGenerator: joins a random adjective and noun from small word lists, cut to the length asked.
using System;
using System.Linq;

namespace Rensatix.Generators.Nickname
{
    public class NicknameGenerator
    {
        private static readonly string[] Adjectives =
        {
            "Red", "Bold", "Shy", "Wild", "Fast", "Dark", "Cold", "Hot", "Sly", "Big",
            "Tiny", "Mad", "Lucky", "Brave", "Quick", "Grim", "Happy", "Lazy", "Calm", "Odd"
        };

        private static readonly string[] Nouns =
        {
            "Fox", "Bat", "Owl", "Cat", "Wolf", "Bear", "Crow", "Mole", "Frog", "Yak",
            "Rat", "Elk", "Toad", "Hawk", "Lynx", "Goat", "Duck", "Ram", "Ant", "Eel"
        };

        private readonly Random _random = new Random();

        /// <summary>
        /// An adjective and a noun that fit in <paramref name="length"/> letters when some do, else cut to it.
        /// </summary>
        public string Generate(int length)
        {
            var adjective = Pick(Array.FindAll(Adjectives, word => word.Length + ShortestNoun <= length), Adjectives);
            var name = adjective + Pick(Array.FindAll(Nouns, word => adjective.Length + word.Length <= length), Nouns);
            return name.Length > length ? name.Substring(0, length) : name;
        }

        private static readonly int ShortestNoun = Array.ConvertAll(Nouns, word => word.Length).Min();

        private string Pick(string[] fitting, string[] all)
        {
            var words = fitting.Length > 0 ? fitting : all;
            return words[_random.Next(words.Length)];
        }
    }
}
