/*
 * Predicates that filter report rows and tafsil records by the form's two date text boxes and the
 * inclusive az_cod_anbar to ta_cod_anbar range, each check written once per text box.
 */
using System;
using System.Windows.Forms;
using Classic.Models;


namespace Classic.form
{
    public partial class frm_rpt_nesbat : Form
    {
        private bool dll(class_report.rpt_nesbat f)
            {
                // Compares as strings, so a row passes when its date sorts at or before the
                // trimmed text, which follows calendar order only when both share one fixed-width
                // format.
                return (string.Compare(f.date_sanad, txt_az_date.Text.Trim()) <= 0);
            }

            private bool dlm(tbl_tafsil n)
            {
                return (n.id_tbl_sale_mali_FK == frm_login.id_tbl_sale_mali && n.id_tbl_tafsil >= az_cod_anbar && n.id_tbl_tafsil <= ta_cod_anbar);
            }

            private bool dln(class_report.rpt_nesbat n)
            {
                // Unlike dll, the text is not trimmed, so surrounding spaces make every row fail,
                // and only rows marked "system" pass.
                return (n.date_sanad == txt_az_date.Text && n.id_tbl_tafsili_FK >= az_cod_anbar && n.id_tbl_tafsili_FK <= ta_cod_anbar && n.ctrl_mandeh_anbar == "system");
            }
            private bool dlo(class_report.rpt_nesbat f)
            {
                return (string.Compare(f.date_sanad, txt_ta_date.Text.Trim()) <= 0);
            }

            /// <summary>
            /// Same test as dlm.
            /// </summary>
            private bool dlp(tbl_tafsil n)
            {
                return (n.id_tbl_sale_mali_FK == frm_login.id_tbl_sale_mali && n.id_tbl_tafsil >= az_cod_anbar && n.id_tbl_tafsil <= ta_cod_anbar);
            }

            private bool dlq(class_report.rpt_nesbat n)
            {
                return (n.date_sanad == txt_ta_date.Text && n.id_tbl_tafsili_FK >= az_cod_anbar && n.id_tbl_tafsili_FK <= ta_cod_anbar && n.ctrl_mandeh_anbar == "system");
            }
    }
}
