/*
 * Holds shared values as static fields of a partial form class, so every instance and any caller
 * reads and writes one copy.
 */
using System.Windows.Forms;
using Classic.Models;

namespace Classic.form
{
    public partial class frm_show_MultiCodTaraf : Form
    {
        public static string date_factor_jari = string.Empty;
        public static string shomareh_factor = string.Empty;
        public static string factor_name = string.Empty;
        public static decimal sh_sanad = 0;
        /// <summary>
        /// With no initializer, these three start at zero, like sh_sanad.
        /// </summary>
        public static decimal id_tbl_factor_multicod;
        public static decimal noe_factor;
        public static decimal cod_taraf_factor;
    }
}
