using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
public class SmokeTests { [Fact] public void Builds() { Assert.True(true); } }
