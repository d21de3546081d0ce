using System;

namespace DatabaseManager
{
    static class Program
    {
        /// <summary>
        /// Writes the application's config file, then brings the database up to date from
        /// testautomation.sql in the working folder.
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("Usage: DatabaseManager <server> <database> <privileged user> <password>");
                return 2;
            }
            ConfigFileMaker.MakeConfigFile(args[0], args[1]);
            if (new DatabaseConfigurationReader(args[2], args[3], args[0], args[1]).BringToDate())
            {
                Console.WriteLine("Database " + args[1] + " is up to date; failed commands, if any, are in DBManager.log.");
                return 0;
            }
            Console.WriteLine("Database " + args[1] + " could not be brought up to date.");
            return 1;
        }
    }
}
