/*
 * Binds each step text of the Search scenario to a method through its attribute's regular
 * expression; every method calls Pending, so a run reports the scenario as pending.
 */
using TechTalk.SpecFlow;

namespace SearchSpec
{
    [Binding]
    public class SearchStepDefinition
    {
        [Given(@"that we have a search form that searches over Name, Address and Profession table")]
        public void GivenThatWeHaveASearchFormThatSearchesOverNameAddressAndProfessionTable()
        {
            ScenarioContext.Current.Pending();
        }

        /// <summary>
        /// The feature writes this step with And after a When step, which SpecFlow treats as When,
        /// so this binding matches it.
        /// </summary>
        [When(@"the length of the text is more than 3 alphanumeric character long")]
        public void WhenTheLengthOfTheTextIsMoreThan3AlphanumericCharacterLong()
        {
            ScenarioContext.Current.Pending();
        }

        [When(@"the user enters non empty text")]
        public void WhenTheUserEntersNonEmptyText()
        {
            ScenarioContext.Current.Pending();
        }

        [Then(@"the user will get the search result")]
        public void ThenTheUserWillGetTheSearchResult()
        {
            ScenarioContext.Current.Pending();
        }

        /// <summary>
        /// The escaped period matches the literal dot ending the step text.
        /// </summary>
        [Then(@"if the search result is empty he will get an message box asking him to do the search again\.")]
        public void ThenIfTheSearchResultIsEmptyHeWillGetAnMessageBoxAskingHimToDoTheSearchAgain_()
        {
            ScenarioContext.Current.Pending();
        }
    }
}
