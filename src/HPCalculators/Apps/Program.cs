/*
 * Starts the calculator app titled Classic, with Classic as its only listed family.
 */
using HPCalculators.WinForms;

namespace HPCalculators.Apps;

internal static class Program
{
    [System.STAThread]
    private static void Main()
        => CalculatorApp.Run(new AppDefinition
        {
            Title = "Classic",
            Families = [FamilyKind.Classic],
        });
}
