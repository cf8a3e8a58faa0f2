/*
 * Opens a driver session, prints every resource of its service with the primary one marked, stores
 * and reads back a custom Owner value on the service, then prints the primary resource's board,
 * peripheral and memory block counts before closing.
 */
using System;
using Keysight.KtM9353AEx;

namespace KtM9353AExExample
{
    public static class Program
    {
        /// <summary>
        /// Opens a session on the resource names given as arguments (PCI0::24 without any), lists them and closes.
        /// </summary>
        public static void Main(string[] args)
        {
            // Several arguments join into one comma-separated name, so the arguments A and B open
            // "A,B".
            string resourceName = args.Length > 0 ? string.Join(",", args) : "PCI0::24";
            var driver = new KtM9353AEx(resourceName, true, false);
            KtM9353AExService service = driver.Service;
            KtM9353AExResource primary = service.PrimaryResource;
            foreach (KtM9353AExResource resource in service.Resources)
            {
                Console.WriteLine("Resource {0}{1}", resource.Name, resource == primary ? " (primary)" : "");
            }

            service.SetValue("Owner", "KtM9353AExExample");
            Console.WriteLine("Custom value Owner = {0}", service.GetValue("Owner"));

            Console.WriteLine("{0} has {1} boards, {2} peripherals and {3} memory blocks", primary.Name, primary.Boards.Count, primary.Peripherals.Count, primary.MemoryBlocks.Count);
            driver.Close();
        }
    }
}
