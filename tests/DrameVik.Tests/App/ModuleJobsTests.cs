/*
 * Each test drives the app through an AppSession by taps, typing and picks, checks the screen
 * text, then syncs and reads the server's copy of the changed rows to confirm the upload. Sync and
 * Row work as a pair: a local change only shows in Row after a Sync, and some tests edit a server
 * row between two Syncs to feed a reply back to the app. Most tests start from a logged-in
 * session; the survey test starts on Juan Pérez's detail through CustomerJobs2Tests.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    // Samples, materials, extra activities, change requests, surveys and to-dos, typed as the user would.
    [Collection("App")]
    public class ModuleJobsTests
    {
        // The server's copy of a row, as its next pull would give it.
        static JObject Row(AppSession s, string table, string key, string id)
        {
            // The pull is for territory 101. The ?. gives null when the table is absent, and
            // FirstOrDefault gives null when no row's key equals id, so a caller indexing the
            // result then throws and the test fails.
            return s.Server.Pull(101, null)[table]?.Children<JObject>().FirstOrDefault(r => (string)r[key] == id);
        }

        static void Sync(AppSession s)
        {
            // Going to the Visitas tab first puts the Sincronizar button on screen, whichever page
            // the test was on.
            s.Tap("<Visitas>");
            s.Tap("[Sincronizar]");
        }

        [Fact]
        public void SampleShipmentReceivedWithLowerQuantityMovesTheStockAndIsUploaded()
        {
            var s = AppSession.LoggedIn();
            Sync(s);
            s.Tap("<Muestras>");
            // The line reads product, then two counts; the last one is the stock that the shipment
            // later raises.
            Assert.Contains("Cardiovex 10 mg (muestra) | 2 | 18", s.Screen);
            s.Tap("[Histórico de Envios]");
            s.Tap("Reposición | Pendiente");
            s.Tap("Cardiovex");
            // The quantity field starts at 0; typing 7 receives less than was shipped.
            s.Type("0: «", "7");
            s.Tap("[Registrar]");
            s.Tap("[Aceptar Envío]");
            s.Tap("[Si]");
            Assert.Contains("Reposición | Recibido", s.Screen);
            s.Phone.Do("back");
            // Only the received quantity is added to the stock: 18 + 7 = 25.
            Assert.Contains("Cardiovex 10 mg (muestra) | 2 | 25", s.Screen);
            Sync(s);
            // After the second Sync the shipment is uploaded as RECE, and its detail records the 7
            // typed, not the shipped quantity.
            Assert.Equal("RECE", (string)Row(s, "ShipmentsArray", "ShipmentId", "S-002")["Status"]);
            Assert.Equal(7, (int)Row(s, "ShipmentDetailsArray", "ShipmentDetailId", "SD-003")["QuantityReceived"]);
        }

        [Fact]
        public void MaterialShipmentAcceptedMovesTheStockAndIsUploaded()
        {
            var s = AppSession.LoggedIn();
            Sync(s);
            s.Tap("<Más>");
            s.Tap("Material Promo.");
            s.Tap("[Histórico de Envíos]");
            s.Tap("Recetarios | Pendiente");
            s.Tap("[Aceptar Envío]");
            s.Tap("[Si]");
            s.Phone.Do("back");
            // The stock sits on the line below the material's name, after its last dot; it is 30
            // once the shipment is accepted.
            Assert.Equal("30", s.Phone.Lines[s.Line("Recetario Pedialin") + 1].Split('.').Last().Trim());
            s.Phone.Do("back");
            Sync(s);
            Assert.Equal("RECE", (string)Row(s, "ShipmentsMaterialArray", "ShipmentMaterialId", "SM-002")["Status"]);
            Assert.Equal(30, (int)Row(s, "ShipmentMaterialDetailsArray", "ShipmentMaterialDetailId", "SMD-002")["QuantityReceived"]);
        }

        [Fact]
        public void ExtraActivityRequestedIsUploadedAndShowsItsApproval()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Más>");
            s.Tap("Fuera de Ruta");
            s.Tap("(NewCustomer3.png)");
            // Saving the empty form names both missing fields in one message.
            Assert.Contains("Escribe el título de la actividad. Escribe la descripción", s.Tap("[Guardar]"));
            s.Type("Asunto/Título:", "Curso de Cardiovex");
            s.Type("Escriba su nota aquí:", "Curso en hospital");
            s.Pick("Tipo:", "Capacitación");
            s.Pick("Subtipo:", "Curso de producto");
            s.Tap("[Guardar]");
            Assert.Contains("> Curso de Cardiovex | Curso en hospital | Capacitación | Curso de producto", s.Screen);
            s.Phone.Do("back");
            Sync(s);
            var row = Row(s, "ExtraActivityArray", "Title", "Curso de Cardiovex");
            Assert.Equal("PEND", (string)row["Status"]);
            // Approval is played on the server: the pulled row, set to ACPT and saved, comes back
            // to the app on the next Sync and lists under Aprobadas.
            row["Status"] = "ACPT";
            s.Server.Save("ExtraActivityArray", row);
            Sync(s);
            s.Tap("<Más>");
            s.Tap("Fuera de Ruta");
            s.Tap("[Aprobadas]");
            Assert.Contains("Curso de Cardiovex", s.Screen);
        }

        [Fact]
        public void ChangeRequestStatusListShowsTheModifiedCustomer()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Más>");
            s.Tap("Estatus ABC");
            s.Tap("[Cambios]");
            // The modified customer is listed under Cambios and not under Altas.
            Assert.Contains("> María Hernández | Av. Coyoacán", s.Screen);
            s.Tap("[Altas]");
            Assert.DoesNotContain("María Hernández", s.Screen);
        }

        [Fact]
        public void ToDoReportedAsDoneIsUploadedAndListedAsDone()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Más>");
            s.Tap("Tareas");
            s.Tap("Llamar para confirmar pedido de muestras");
            s.Tap("[Reportar]");
            // Saving without a result is refused before anything else is checked.
            Assert.Contains("Seleccione el resultado de la tarea", s.Tap("[Guardar]"));
            s.Pick("Resultado Tarea", "Cumplida con el cliente");
            s.Type("Escriba su nota aquí", "Pedido confirmado");
            s.Tap("[Guardar]");
            s.Tap("[Realizadas]");
            Assert.Contains("Cumplida con el cliente", s.Tap("Llamar para confirmar pedido de muestras"));
            s.Phone.Do("back");
            s.Phone.Do("back");
            Sync(s);
            // The picked result "Cumplida con el cliente" goes up as the code CUMP, with the
            // to-do's status DONE.
            var row = Row(s, "ToDoModuleArray", "ToDoModuleId", "TD-001");
            Assert.Equal("DONE", (string)row["Status"]);
            Assert.Equal("CUMP", (string)row["CompletedNoteType"]);
        }

        [Fact]
        public void SurveyFilledEditedAndUploadedWhileItsLimitRefusesASecondFilling()
        {
            var s = CustomerJobs2Tests.JuanPerez();
            s.Tap("(Encuesta.png)");
            s.Tap("[Agregar]");
            s.Tap("Satisfacción con el producto");
            // The answer field is the line below the question, so it is addressed by number
            // through a raw type command.
            s.Phone.Do("type " + (s.Line("¿Qué opina") + 1) + " Muy eficaz");
            s.Tap("[Guardar]");
            // With the filling saved, adding the same survey again is refused by its limit; after
            // back, the same text opens the saved filling instead.
            Assert.Contains("La encuesta ya alcanzó el número de registros permitidos", s.Tap("Satisfacción con el producto"));
            s.Phone.Do("back");
            s.Tap("Satisfacción con el producto");
            Assert.Contains("«Muy eficaz»", s.Screen);
            // The new answer replaces "Muy eficaz", so only "Eficaz" reaches the server.
            s.Phone.Do("type " + (s.Line("¿Qué opina") + 1) + " Eficaz");
            s.Tap("Sí");
            s.Tap("[Guardar]");
            s.Phone.Do("back");
            Assert.Contains("Historial de Visitas", s.Tap("(hv.png)"));
            CustomerJobs2Tests.SyncFromHome(s);
            Assert.Equal("Eficaz", (string)Row(s, "SurveyResultsArray", "SurveyQuestionId", "SQ-001")["Answer"]);
            // The choice question's answer goes up with a trailing bar after the picked option.
            Assert.Equal("Sí|", (string)Row(s, "SurveyResultsArray", "SurveyQuestionId", "SQ-002")["Answer"]);

            // A question added to the survey afterwards: the registered filling still opens, with its answer.
            s.Server.Save("SurveyQuestionArray", new JObject { ["SurveyQuestionId"] = "SQ-003", ["SurveyId"] = "SV-001", ["Type"] = "TEXTO", ["QuestionText"] = "¿Qué dosis indica?", ["Sequence"] = 3 });
            // The Sync leaves the customer detail, so Juan Pérez is opened again before the
            // survey.
            Sync(s);
            CustomerJobs2Tests.JuanPerez(s);
            s.Tap("(Encuesta.png)");
            s.Tap("Satisfacción con el producto");
            Assert.Contains("«Eficaz»", s.Screen);
            Assert.Contains("¿Qué dosis indica?", s.Screen);
        }
    }
}
