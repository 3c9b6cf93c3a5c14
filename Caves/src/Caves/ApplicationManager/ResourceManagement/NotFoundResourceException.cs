/*
 * Raised by ResourceManager when Resources finds nothing at a path; the message carries that path.
 */
using System;

namespace Caves.ApplicationManager.ResourceManagement
{
    public class NotFoundResourceException : Exception
    {
        public NotFoundResourceException(string path) : base("Not found resource: " + path)
        {
            
        }
    }
}
