/*
 * Two enums with explicit values: NoeTaraz steps by ten, and noeData runs one to four.
 */
namespace Classic.DTOs.AI.Reports.TrazDTOs;

public enum NoeTaraz
{
    DoSotooni = 10,
    ChaharSotoni = 20,
}

public enum noeData
{
    Groups = 1,
    Kol = 2,
    Moien = 3,
    Tafsil = 4,
}
