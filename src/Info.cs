/*
 * Holds the product codes and version a license key must match, and the folder holding the license
 * file.
 */
using System;

namespace EvreVia
{
    public class Info
    {
        public int ProductCode1 = 191;
        public int ProductCode2 = 87;
        public int ProductCode3 = 57;
        public int Versione = 1;
        public string percorso = (Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\Diervsoft\\");

    }
}
