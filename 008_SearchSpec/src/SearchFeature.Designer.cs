#pragma warning disable 1591

namespace SearchSpec
{
    using TechTalk.SpecFlow;
    
    
    [MbUnit.Framework.TestFixtureAttribute()]
    [MbUnit.Framework.DescriptionAttribute("Search")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TechTalk.SpecFlow", "1.5.0.0")]
    public class SearchFeature
    {
        
        private static TechTalk.SpecFlow.ITestRunner testRunner;
        
        [MbUnit.Framework.FixtureSetUpAttribute()]
        public virtual void FeatureSetup()
        {
            testRunner = TechTalk.SpecFlow.TestRunnerManager.GetTestRunner();
            TechTalk.SpecFlow.FeatureInfo featureInfo = new TechTalk.SpecFlow.FeatureInfo(new System.Globalization.CultureInfo("en-US"), "", "Search", "In order to get registered user information\nAs a user of this community\nI want" +
                    " to have the search result whenever I give valid input.", TechTalk.SpecFlow.ProgrammingLanguage.CSharp, ((string[])(null)));
            testRunner.OnFeatureStart(featureInfo);
        }
        
        [MbUnit.Framework.FixtureTearDownAttribute()]
        public virtual void FeatureTearDown()
        {
            testRunner.OnFeatureEnd();
            testRunner = null;
        }
        
        public virtual void ScenarioSetup(TechTalk.SpecFlow.ScenarioInfo scenarioInfo)
        {
            testRunner.OnScenarioInitialize(scenarioInfo);
            testRunner.OnScenarioStart();
        }
        
        [MbUnit.Framework.TearDownAttribute()]
        public virtual void ScenarioTearDown()
        {
            testRunner.OnScenarioEnd();
        }
        
        [MbUnit.Framework.TestAttribute()]
        [MbUnit.Framework.CategoryAttribute("NormalSearch")]
        [MbUnit.Framework.DescriptionAttribute("Searching in DataBase Tables")]
        public virtual void SearchingInDataBaseTables()
        {
            string[] @__tags = new string[] {
                    "NormalSearch"};
            TechTalk.SpecFlow.ScenarioInfo scenarioInfo = new TechTalk.SpecFlow.ScenarioInfo("Searching in DataBase Tables", null, @__tags, new System.Collections.Specialized.OrderedDictionary());
            this.ScenarioSetup(scenarioInfo);
            testRunner.Given("that we have a search form that searches over Name, Address and Profession table" +
                    "");
            testRunner.When("the user enters non empty text");
            testRunner.And("the length of the text is more than 3 alphanumeric character long");
            testRunner.Then("the user will get the search result");
            testRunner.And("if the search result is empty he will get an message box asking him to do the se" +
                    "arch again.");
            testRunner.CollectScenarioErrors();
        }
    }
}
#pragma warning restore 1591
