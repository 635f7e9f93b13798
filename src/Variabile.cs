/*
 * Data holder for one variable's id, name, value, description, date text and integer quality.
 */
using System;

namespace EvreVia
{
    public class Variabile
    {
        public int id { get; set; }
        public string name { get; set; }
        public string value { get; set; }
        public string description { get; set; }
        public string date { get; set; }
        public Int32 quality { get; set; }
    }
}
