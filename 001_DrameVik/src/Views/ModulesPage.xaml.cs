/*
 * Builds the modules menu. The constructor reads all module rules once through DBService, then
 * creates nine ModuleView tiles, each tied to a fixed module code. For every tile, the matching
 * rule decides between two looks: active (orange border, normal icon) or greyed (light grey
 * border, the "op" icon). Tiles are added in a fixed order to three rows of three, starting at the
 * second row index.
 */
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using DrameVik.Services;
using DrameVik.Views.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModulesPage : ContentPage
    {
        public ModulesPage()
        {
            // InitializeComponent has to run first so that flexLayout exists before any tile is
            // added to it.
            InitializeComponent();

            DBService db = new DBService();
            // The rules are loaded once here and shared by all nine lookups below, so a rule
            // changed in the database after the page is built is not reflected.
            List<KModuleRules> moduleRules = db.getModuleRules();

            // Both variables are reused for every tile, and each block reassigns them before use.
            KModuleRules row = null;
            ModuleView module = null;

            //Estadisticas
            row = moduleRules.Where(s => s.ModuleCode == "ESTA").SingleOrDefault();
            module = new ModuleView();
            module.BackgroundColor = Color.FromHex("#FFC3C3C3");
            // Only a rule that exists with Visible false greys a tile, and a missing rule counts
            // as visible. For example, Visible=false gives #D8D8D8 and "Estadisticaop.png", while
            // Visible=true or no rule gives #F68D2E and "Estadistica.png".
            module.border = row != null && !row.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            module.Title = "Reportes & Estadísticas";
            module.image = row != null && !row.Visible ? "Estadisticaop.png": "Estadistica.png";
            // ID holds the same module code used for the rule lookup above.
            module.ID = "ESTA";

            // The two numbers set the tile's position as (column, row), here column 0 of row 1.
            // The nine tiles fill columns 0 to 2 of rows 1 to 3, and this code puts nothing in row
            // 0.
            flexLayout.Children.Add(module, 0, 1);

            //Estatus ABC
            row = moduleRules.Where(s => s.ModuleCode == "VALI").SingleOrDefault();
            module = new ModuleView();
            module.BackgroundColor = Color.FromHex("#FFC3C3C3");
            module.border = row != null && !row.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            module.Title = "Estatus ABC";
            module.image = row != null && !row.Visible ? "EstatusABMop.png" : "statusABM.png";
            module.ID = "VALI";
            flexLayout.Children.Add(module, 1, 1);

            //Fuera de ruta
            row = moduleRules.Where(s => s.ModuleCode == "FDR").SingleOrDefault();
            module = new ModuleView();
            module.BackgroundColor = Color.FromHex("#FFC3C3C3");
            module.border = row != null && !row.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            module.Title = "Fuera de Ruta";
            module.image = row != null && !row.Visible ? "frop.png" : "fr.png";
            module.ID = "FDR";
            flexLayout.Children.Add(module, 2, 1);

            //Ayudas Visuales
            row = moduleRules.Where(s => s.ModuleCode == "AYUD").SingleOrDefault();
            module = new ModuleView();
            module.BackgroundColor = Color.FromHex("#FFC3C3C3");
            module.border = row != null && !row.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            module.Title = "Ayudas Visuales";
            module.image = row != null && !row.Visible ? "ayudasvop.png" : "ayudasv.png";
            module.ID = "AYUD";
            flexLayout.Children.Add(module, 0, 2);

            //Material promocional
            row = moduleRules.Where(s => s.ModuleCode == "MATE").SingleOrDefault();
            module = new ModuleView();
            module.BackgroundColor = Color.FromHex("#FFC3C3C3");
            module.border = row != null && !row.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            module.Title = "Material Promo.";
            module.ID = "MATE";
            module.image = row != null && !row.Visible ? "mateop.png" : "Mate.png";
            flexLayout.Children.Add(module, 1, 2);

            //Mis Tareas
            row = moduleRules.Where(s => s.ModuleCode == "TARE").SingleOrDefault();
            module = new ModuleView();
            module.BackgroundColor = Color.FromHex("#FFC3C3C3");
            module.border = row != null && !row.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            module.image = row != null && !row.Visible ? "tareasop.png" : "Tareas.png";
            module.Title = "Tareas";
            module.ID = "TARE";
            flexLayout.Children.Add(module, 2, 2);

            //Soporte
            row = moduleRules.Where(s => s.ModuleCode == "SOPO").SingleOrDefault();
            module = new ModuleView();
            module.BackgroundColor = Color.FromHex("#FFC3C3C3");
            module.border = row != null && !row.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            module.Title = "Soporte";
            module.image = row != null && !row.Visible ? "supportop.png": "support.png";
            module.ID = "SOPO";
            flexLayout.Children.Add(module, 0, 3);

            //Herramientas de soporte
            row = moduleRules.Where(s => s.ModuleCode == "SYNC").SingleOrDefault();
            module = new ModuleView();
            module.BackgroundColor = Color.FromHex("#FFC3C3C3");
            module.border = row != null && !row.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            module.Title = "Herramientas de Soporte";
            module.image = row != null && !row.Visible ? "syncop.png" : "sync2.png";
            module.ID = "SYNC";
            flexLayout.Children.Add(module, 1, 3);

            //Acerca de
            row = moduleRules.Where(s => s.ModuleCode == "ACER").SingleOrDefault();
            module = new ModuleView();
            module.BackgroundColor = Color.FromHex("#FFC3C3C3");
            module.border = row != null && !row.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            module.Title = "Acerca De";
            // Unlike every other tile, this image ignores the rule and never changes, so only the
            // border reflects Visible.
            module.image = "logoAbout.png";
            module.ID = "ACER";

            // This is the last cell, column 2 of row 3, which completes the three-by-three block.
            flexLayout.Children.Add(module, 2, 3);
        }
    }
}
