/*
 * A bottom sheet that shows a heading and a list of facts read from a Firebase database. Setting
 * Name puts the value in the heading, empties the list and refills it with every record under the
 * Persons node. The list is bound to the layout once in the constructor, so later refills update
 * the view in place.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Firebase.Database;
using Firebase.Database.Query;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.ObjectModel;
using BottomSheet.Core;

namespace AmazingFacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class locationOption : BaseBottomSheet
    {
        string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Each assignment starts a new fetch without waiting for it to finish.
                bindData(value);
            }
        }
        ObservableCollection<facts> factsList = new ObservableCollection<facts>();

        public locationOption()
        {
            InitializeComponent();
            BindableLayout.SetItemsSource(factsView, factsList);
        }
        public async Task<List<facts>> GetFacts()
        {
            // Reads the node once rather than subscribing, copying only index, fullText and
            // halfText into new facts objects.
            return (await new FirebaseClient("https://facts-database.example/").Child("Persons").OnceAsync<facts>())
                .Select(item => new facts
                {
                    index = item.Object.index,
                    fullText = item.Object.fullText,
                    halfText = item.Object.halfText
                }).ToList();
        }

        async void bindData(string value)
        {
            heading.Text = value;
            // Clearing before the await empties the view at once, so old facts are not shown while
            // the read is pending.
            factsList.Clear();
            try
            {
                foreach (var fact in await GetFacts())
                    factsList.Add(fact);
            }
            catch (Exception)
            {
                // A failed read leaves the sheet empty rather than ending the app.
            }
        }

        void OnCloseTapped(object sender, EventArgs e)
        {
            IsOpen = false;
        }
    }
}
