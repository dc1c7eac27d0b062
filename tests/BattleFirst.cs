// The order of the tests: the battle tests' collection first, as they take the process's one client through its own start
// (the storage prompt, the login screens), which the other tests that share that client leave waiting at its first
// prompt; then the rest. The collections run one after another, so no two of them share the client at once.
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("BattleFirst", "Tests")]

public class BattleFirst : ITestCollectionOrderer
{
	public const string Battle = "Battle";

	public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
	{
		return testCollections.OrderBy(c => c.DisplayName == Battle ? 0 : 1);
	}
}
