// Stands in for d9HlGdvhCUGpjMxAyQdh.DOYi99vhE8GbkIBCfugF.fVAvhxfGB4j(), a helper the obfuscated original build
// carries and these files do not: HardwareHash adds its list (the plug-and-play devices' descriptions) to the
// hardware data it hashes into the machine id. Nothing is read here: it gives back an empty list, so the
// machine id rests on the BIOS, board, network adapter and computer system data alone.
using System.Collections.Generic;

namespace d9HlGdvhCUGpjMxAyQdh
{
    public static class DOYi99vhE8GbkIBCfugF
    {
        public static List<string> fVAvhxfGB4j()
        {
            return new List<string>();
        }
    }
}
