/*
 * Holds the application's shared form instances and its descriptive constant strings.
 */
using System;

namespace Project
{
    /// <summary>
    /// Global handles through which Sniffer and rbox reach the forms; each is null until assigned.
    /// </summary>
    public class Win
    {
        public static EnvironmentForm Environment = null;
        public static StructForm Struct = null;
    }

    /// <summary>
    /// Constant text describing the application.
    /// </summary>
    public class Asm
    {
        public const string Title = "Sniffer v2";
        public const string Description = "Sniffer created by: Alex Doe and Sam Roe";
        public const string Product = "Example Sniffer v1.4";
        public const string Company = "Example Studio";
        public const string Copyright = "© 2015 Example Studio. All rights reserved.";
        public const string Guid = "e13caf94-4585-4293-961a-314863b27b35";
        public const string Version = "1.3.0.145";
        public const string InformationalVersion = "1.4";
    }
}
