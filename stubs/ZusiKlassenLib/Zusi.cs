/*
 * Stands in for the simulator's class library (ZusiKlassenLib): the simulator's data folders and
 * the train composition. The folders come from the environment variables SIMULATOR_PROGRAM_DATAPATH
 * and SIMULATOR_INFRASTRUCTURE_DATAPATH; an unset one means the application's folder.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZusiKlassenLib
{
    public enum DataPathType
    {
        Program
    }

    public static class Zusi
    {
        /// <summary>
        /// The data folders by kind, each ending in a directory separator.
        /// </summary>
        public static IReadOnlyDictionary<DataPathType, string> DataPath { get; } = new Dictionary<DataPathType, string>
        {
            [DataPathType.Program] = FolderFromSetting("SIMULATOR_PROGRAM_DATAPATH")
        };

        /// <summary>
        /// The folder of the route data, ending in a directory separator.
        /// </summary>
        public static string InfrastructureDataPath { get; } = FolderFromSetting("SIMULATOR_INFRASTRUCTURE_DATAPATH");

        private static string FolderFromSetting(string variable)
        {
            string folder = Environment.GetEnvironmentVariable(variable) ?? AppContext.BaseDirectory;
            return Path.EndsInDirectorySeparator(folder) ? folder : folder + Path.DirectorySeparatorChar;
        }
    }

    /// <summary>
    /// The vehicles of a train.
    /// </summary>
    public class Zugverband
    {
        public List<Fahrzeug> Fahrzeuge { get; set; } = new List<Fahrzeug>();
    }

    public class Fahrzeug
    {
        /// <summary>
        /// Length in metres.
        /// </summary>
        public float Length { get; set; }
    }
}
