/*
 * Holds an application name, version and package name as plain strings.
 */
using System;

namespace jalvoTra.Update
{
    public class InnoVersion
    {
        public String AppName { get; set; }
        public String Version { get; set; }
        public String PackageName { get; set; }
    }
}
