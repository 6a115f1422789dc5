/*
 * Holds bindable survey state: one SurveyDetailModel carries up to twenty questions in fixed
 * numbered slots. Each slot has the question's id, type and text, its answer options, the chosen
 * option, a free-text answer and a result id. The options are UserCatalogInfoCheck entries whose
 * Checked flag raises PropertyChanged. The chosen option is stored as the base UserCatalogInfo.
 * Only the SelectedAnswerN properties and Checked raise change events; every other member is a
 * plain auto-property, so a bound view sees those values as they were when first read.
 */
using DrameVik.ViewModels;
using Realms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    /// <summary>
    /// Slot N is the set of members ending in N, from 1 to 20. There is no collection of slots, so
    /// code that walks the questions has to name each slot's properties one by one.
    /// </summary>
    public class SurveyDetailModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Within this class, this event is raised only by the twenty SelectedAnswerN setters and
        /// never by the other properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes the given name straight through. The setters pass string literals, so the
        /// CallerMemberName default is not used by them. A literal that differs from its property's
        /// name would leave bindings on that property stale without any error.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string ID { get; set; }
        public string SurveyId { get; set; }
        /// <summary>
        /// Slot 1. QuestionId1, Type1 and Question1 describe the question, but nothing in this
        /// class ties them to Answers1, so keeping a slot consistent is left to whoever fills it.
        /// </summary>
        public string QuestionId1 { get; set; }
        public string Type1 { get; set; }
        public string Question1 { get; set; }
        /// <summary>
        /// The collection reports its own adds and removes, but replacing Answers1 with a new
        /// collection raises nothing. All twenty collections start null because no constructor
        /// creates them.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers1 { get; set; }

        /// <summary>
        /// Backing field, so the setter can compare the new value before raising the event.
        /// </summary>
        UserCatalogInfo _selectedAnswer1;
        /// <summary>
        /// Typed as the base UserCatalogInfo, so any entry of Answers1 can be assigned, as can a
        /// plain UserCatalogInfo that is not in the list.
        /// </summary>
        public UserCatalogInfo SelectedAnswer1
        {
            get { return _selectedAnswer1; }
            // Raises PropertyChanged only when != says the value differs. Assigning the same
            // option twice raises one event, and going from an option back to null counts as a
            // change.
            set { if (_selectedAnswer1 != value) { _selectedAnswer1 = value; OnPropertyChanged("SelectedAnswer1"); } }
        }
        /// <summary>
        /// The free-text answer is separate from SelectedAnswer1 and raises no event, so the slot
        /// may hold both at once.
        /// </summary>
        public string AnswerText1 { get; set; }

        /// <summary>
        /// Id of the stored result for this slot; it can be set without raising any event.
        /// </summary>
        public string SurveyResultId1 { get; set; }

        /// <summary>
        /// Slot 2 has the same members as slot 1. Here AnswerText2 is declared ahead of the backing
        /// field, which changes nothing at run time.
        /// </summary>
        public string QuestionId2 { get; set; }
        public string Type2 { get; set; }
        public string Question2 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers2 { get; set; }
        public string AnswerText2 { get; set; }
        UserCatalogInfo _selectedAnswer2;
        public UserCatalogInfo SelectedAnswer2
        {
            get { return _selectedAnswer2; }
            set { if (_selectedAnswer2 != value) { _selectedAnswer2 = value; OnPropertyChanged("SelectedAnswer2"); } }
        }
        public string SurveyResultId2 { get; set; }

        /// <summary>
        /// Slot 3 follows the same pattern, and its setter raises the literal name
        /// "SelectedAnswer3".
        /// </summary>
        public string QuestionId3 { get; set; }
        public string Type3 { get; set; }
        public string Question3 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers3 { get; set; }
        public string AnswerText3 { get; set; }
        UserCatalogInfo _selectedAnswer3;
        public UserCatalogInfo SelectedAnswer3
        {
            get { return _selectedAnswer3; }
            set { if (_selectedAnswer3 != value) { _selectedAnswer3 = value; OnPropertyChanged("SelectedAnswer3"); } }
        }
        public string SurveyResultId3 { get; set; }

        /// <summary>
        /// Slot 4. Type4 is a free string, and nothing here limits its values.
        /// </summary>
        public string QuestionId4 { get; set; }
        public string Type4 { get; set; }
        public string Question4 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers4 { get; set; }
        public string AnswerText4 { get; set; }
        UserCatalogInfo _selectedAnswer4;
        public UserCatalogInfo SelectedAnswer4
        {
            get { return _selectedAnswer4; }
            set { if (_selectedAnswer4 != value) { _selectedAnswer4 = value; OnPropertyChanged("SelectedAnswer4"); } }
        }
        public string SurveyResultId4 { get; set; }

        /// <summary>
        /// Slot 5. Answers5 is null until something assigns it.
        /// </summary>
        public string QuestionId5 { get; set; }
        public string Type5 { get; set; }
        public string Question5 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers5 { get; set; }
        public string AnswerText5 { get; set; }
        UserCatalogInfo _selectedAnswer5;
        public UserCatalogInfo SelectedAnswer5
        {
            get { return _selectedAnswer5; }
            set { if (_selectedAnswer5 != value) { _selectedAnswer5 = value; OnPropertyChanged("SelectedAnswer5"); } }
        }
        public string SurveyResultId5 { get; set; }

        /// <summary>
        /// Slot 6 has the same shape as slot 2.
        /// </summary>
        public string QuestionId6 { get; set; }
        public string Type6 { get; set; }
        public string Question6 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers6 { get; set; }
        public string AnswerText6 { get; set; }
        UserCatalogInfo _selectedAnswer6;
        public UserCatalogInfo SelectedAnswer6
        {
            get { return _selectedAnswer6; }
            set { if (_selectedAnswer6 != value) { _selectedAnswer6 = value; OnPropertyChanged("SelectedAnswer6"); } }
        }
        public string SurveyResultId6 { get; set; }

        /// <summary>
        /// Slot 7. SurveyResultId7 can be filled in after saving without raising any event.
        /// </summary>
        public string QuestionId7 { get; set; }
        public string Type7 { get; set; }
        public string Question7 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers7 { get; set; }
        public string AnswerText7 { get; set; }
        UserCatalogInfo _selectedAnswer7;
        public UserCatalogInfo SelectedAnswer7
        {
            get { return _selectedAnswer7; }
            set { if (_selectedAnswer7 != value) { _selectedAnswer7 = value; OnPropertyChanged("SelectedAnswer7"); } }
        }
        public string SurveyResultId7 { get; set; }

        /// <summary>
        /// Slot 8 has the same members and notification rule as slot 1.
        /// </summary>
        public string QuestionId8 { get; set; }
        public string Type8 { get; set; }
        public string Question8 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers8 { get; set; }
        public string AnswerText8 { get; set; }
        UserCatalogInfo _selectedAnswer8;
        public UserCatalogInfo SelectedAnswer8
        {
            get { return _selectedAnswer8; }
            set { if (_selectedAnswer8 != value) { _selectedAnswer8 = value; OnPropertyChanged("SelectedAnswer8"); } }
        }
        public string SurveyResultId8 { get; set; }

        /// <summary>
        /// Slot 9. Of its members, only SelectedAnswer9 notifies.
        /// </summary>
        public string QuestionId9 { get; set; }
        public string Type9 { get; set; }
        public string Question9 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers9 { get; set; }
        public string AnswerText9 { get; set; }
        UserCatalogInfo _selectedAnswer9;
        public UserCatalogInfo SelectedAnswer9
        {
            get { return _selectedAnswer9; }
            set { if (_selectedAnswer9 != value) { _selectedAnswer9 = value; OnPropertyChanged("SelectedAnswer9"); } }
        }
        public string SurveyResultId9 { get; set; }

        /// <summary>
        /// Slot 10. A change to one slot's shape has to be repeated in all twenty slots to keep
        /// them aligned.
        /// </summary>
        public string QuestionId10 { get; set; }
        public string Type10 { get; set; }
        public string Question10 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers10 { get; set; }
        public string AnswerText10 { get; set; }
        UserCatalogInfo _selectedAnswer10;
        public UserCatalogInfo SelectedAnswer10
        {
            get { return _selectedAnswer10; }
            set { if (_selectedAnswer10 != value) { _selectedAnswer10 = value; OnPropertyChanged("SelectedAnswer10"); } }
        }
        public string SurveyResultId10 { get; set; }

        /// <summary>
        /// Slot 11. AnswerText11 and SelectedAnswer11 may both be set at the same time.
        /// </summary>
        public string QuestionId11 { get; set; }
        public string Type11 { get; set; }
        public string Question11 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers11 { get; set; }
        public string AnswerText11 { get; set; }
        UserCatalogInfo _selectedAnswer11;
        public UserCatalogInfo SelectedAnswer11
        {
            get { return _selectedAnswer11; }
            set { if (_selectedAnswer11 != value) { _selectedAnswer11 = value; OnPropertyChanged("SelectedAnswer11"); } }
        }
        public string SurveyResultId11 { get; set; }

        /// <summary>
        /// Slot 12 follows the same pattern.
        /// </summary>
        public string QuestionId12 { get; set; }
        public string Type12 { get; set; }
        public string Question12 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers12 { get; set; }
        public string AnswerText12 { get; set; }
        UserCatalogInfo _selectedAnswer12;
        public UserCatalogInfo SelectedAnswer12
        {
            get { return _selectedAnswer12; }
            set { if (_selectedAnswer12 != value) { _selectedAnswer12 = value; OnPropertyChanged("SelectedAnswer12"); } }
        }
        public string SurveyResultId12 { get; set; }

        /// <summary>
        /// Slot 13. Its event name is the literal "SelectedAnswer13".
        /// </summary>
        public string QuestionId13 { get; set; }
        public string Type13 { get; set; }
        public string Question13 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers13 { get; set; }
        public string AnswerText13 { get; set; }
        UserCatalogInfo _selectedAnswer13;
        public UserCatalogInfo SelectedAnswer13
        {
            get { return _selectedAnswer13; }
            set { if (_selectedAnswer13 != value) { _selectedAnswer13 = value; OnPropertyChanged("SelectedAnswer13"); } }
        }
        public string SurveyResultId13 { get; set; }

        /// <summary>
        /// Slot 14 follows the same pattern as slot 2.
        /// </summary>
        public string QuestionId14 { get; set; }
        public string Type14 { get; set; }
        public string Question14 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers14 { get; set; }
        public string AnswerText14 { get; set; }
        UserCatalogInfo _selectedAnswer14;
        public UserCatalogInfo SelectedAnswer14
        {
            get { return _selectedAnswer14; }
            set { if (_selectedAnswer14 != value) { _selectedAnswer14 = value; OnPropertyChanged("SelectedAnswer14"); } }
        }
        public string SurveyResultId14 { get; set; }

        /// <summary>
        /// Slot 15. Answers15 reports changes to its items but not its own replacement.
        /// </summary>
        public string QuestionId15 { get; set; }
        public string Type15 { get; set; }
        public string Question15 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers15 { get; set; }
        public string AnswerText15 { get; set; }
        UserCatalogInfo _selectedAnswer15;
        public UserCatalogInfo SelectedAnswer15
        {
            get { return _selectedAnswer15; }
            set { if (_selectedAnswer15 != value) { _selectedAnswer15 = value; OnPropertyChanged("SelectedAnswer15"); } }
        }
        public string SurveyResultId15 { get; set; }

        /// <summary>
        /// Slot 16 follows the same pattern.
        /// </summary>
        public string QuestionId16 { get; set; }
        public string Type16 { get; set; }
        public string Question16 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers16 { get; set; }
        public string AnswerText16 { get; set; }
        UserCatalogInfo _selectedAnswer16;
        public UserCatalogInfo SelectedAnswer16
        {
            get { return _selectedAnswer16; }
            set { if (_selectedAnswer16 != value) { _selectedAnswer16 = value; OnPropertyChanged("SelectedAnswer16"); } }
        }
        public string SurveyResultId16 { get; set; }

        /// <summary>
        /// Slot 17. This class never reads QuestionId17 or any other QuestionIdN.
        /// </summary>
        public string QuestionId17 { get; set; }
        public string Type17 { get; set; }
        public string Question17 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers17 { get; set; }
        public string AnswerText17 { get; set; }
        UserCatalogInfo _selectedAnswer17;
        public UserCatalogInfo SelectedAnswer17
        {
            get { return _selectedAnswer17; }
            set { if (_selectedAnswer17 != value) { _selectedAnswer17 = value; OnPropertyChanged("SelectedAnswer17"); } }
        }
        public string SurveyResultId17 { get; set; }

        /// <summary>
        /// Slot 18 follows the same pattern.
        /// </summary>
        public string QuestionId18 { get; set; }
        public string Type18 { get; set; }
        public string Question18 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers18 { get; set; }
        public string AnswerText18 { get; set; }
        UserCatalogInfo _selectedAnswer18;
        public UserCatalogInfo SelectedAnswer18
        {
            get { return _selectedAnswer18; }
            set { if (_selectedAnswer18 != value) { _selectedAnswer18 = value; OnPropertyChanged("SelectedAnswer18"); } }
        }
        public string SurveyResultId18 { get; set; }

        /// <summary>
        /// Slot 19 follows the same pattern.
        /// </summary>
        public string QuestionId19 { get; set; }
        public string Type19 { get; set; }
        public string Question19 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers19 { get; set; }
        public string AnswerText19 { get; set; }
        UserCatalogInfo _selectedAnswer19;
        public UserCatalogInfo SelectedAnswer19
        {
            get { return _selectedAnswer19; }
            set { if (_selectedAnswer19 != value) { _selectedAnswer19 = value; OnPropertyChanged("SelectedAnswer19"); } }
        }
        public string SurveyResultId19 { get; set; }

        /// <summary>
        /// Slot 20 is the last slot, so a survey with more than twenty questions has no place in
        /// this model.
        /// </summary>
        public string QuestionId20 { get; set; }
        public string Type20 { get; set; }
        public string Question20 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<UserCatalogInfoCheck> Answers20 { get; set; }
        public string AnswerText20 { get; set; }
        UserCatalogInfo _selectedAnswer20;
        public UserCatalogInfo SelectedAnswer20
        {
            get { return _selectedAnswer20; }
            set { if (_selectedAnswer20 != value) { _selectedAnswer20 = value; OnPropertyChanged("SelectedAnswer20"); } }
        }
        public string SurveyResultId20 { get; set; }
    }

    /// <summary>
    /// Adds a Checked flag with its own PropertyChanged event to a catalog entry. Each answer
    /// option in an AnswersN list can then be toggled and observed on its own.
    /// </summary>
    public class UserCatalogInfoCheck : UserCatalogInfo, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        bool _checked;
        /// <summary>
        /// Setting Checked to its current value raises nothing, while a change from false to true
        /// raises one event named "Checked". Checking an option does not set the slot's
        /// SelectedAnswerN.
        /// </summary>
        public bool Checked { get { return _checked; } set { if (_checked != value) { _checked = value; OnPropertyChanged("Checked"); } } }
    }


}
