/*
 * Checks that a killed Bullet is reused by Get, once only even when killed twice.
 */
using Xunit;

public sealed class Bullet : Recyclable<Bullet>
{

}

public class PoolTests
{
	[Fact]
	public void KilledItemIsReusedOnce()
	{
		Bullet first = Bullet.Get();
		Assert.Equal("Bullet(Clone)", first.name);

		first.Kill();
		first.Kill();
		Assert.Same(first, Bullet.Get());
		Assert.NotSame(first, Bullet.Get());
	}
}
