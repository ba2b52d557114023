/*
 * Tests of the static IoCContainer and of LazyDependency, which resolves from it on its first
 * Force rather than when it is built. Each test registers instances of its own private classes, so
 * registrations that one test leaves in the shared container never meet another test's lookups.
 */
using IoC;
using Lazy;
using UnityDI;
using Xunit;

namespace Game.Tests
{
	public class IoCTests
	{
		private class Planet { }

		private class Icon { }

		private class Mailbox { }

		private class Storage { }

		private class Trader { }

		private class Badge { }

		/// <summary>
		/// BuildUp target: the unnamed Trader and the Badge registered under "copy" must arrive
		/// through the private setters.
		/// </summary>
		private class Hint
		{
			[Dependency]
			public Trader Trader { get; private set; }

			[Dependency("copy")]
			public Badge Badge { get; private set; }
		}

		[Fact]
		public void LazyDependencyResolvesWhatIsRegisteredBeforeTheFirstForce()
		{
			LazyDependency<Planet> planet = new LazyDependency<Planet>();
			Planet registered = new Planet();
			IoCContainer.RegisterInstance(registered);

			// The lazy was built before the registration, so Force must look the type up only now.
			Assert.Same(registered, planet.Force);
		}

		[Fact]
		public void NamedRegistrationLivesBesideTheUnnamedOne()
		{
			Icon icon = new Icon();
			Icon copy = new Icon();
			IoCContainer.RegisterInstance(icon);
			IoCContainer.RegisterInstance(copy, "copyInQuestOwnerDialog");

			Assert.Same(copy, new LazyDependency<Icon>(false, "copyInQuestOwnerDialog").Force);
			Assert.Same(icon, new LazyDependency<Icon>().Force);
		}

		[Fact]
		public void MissingDependencyThrowsUnlessItCanBeNull()
		{
			Assert.Throws<ContainerException>(() => new LazyDependency<Storage>().Force);
			Assert.Throws<ContainerException>(() => new LazyDependency<Storage>(false).Force);
		}

		[Fact]
		public void NullForMissingIsKeptUntilInvalidated()
		{
			LazyDependency<Mailbox> mailbox = new LazyDependency<Mailbox>(canBeNull: true);
			Assert.Null(mailbox.Force);

			Mailbox built = new Mailbox();
			IoCContainer.RegisterInstance(built);
			// The null from the first Force is kept, so a later registration stays unseen until
			// invalidate.
			Assert.Null(mailbox.Force);

			mailbox.invalidate();
			Assert.Same(built, mailbox.Force);
		}

		[Fact]
		public void BuildUpFillsDependencyProperties()
		{
			Trader trader = new Trader();
			Badge copy = new Badge();
			IoCContainer.RegisterInstance(trader);
			IoCContainer.RegisterInstance(copy, "copy");
			Hint hint = new Hint();

			IoCContainer.BuildUp(hint);

			Assert.Same(trader, hint.Trader);
			Assert.Same(copy, hint.Badge);
		}
	}
}
