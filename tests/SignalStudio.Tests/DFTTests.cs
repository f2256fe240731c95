/*
 * Checks DFT.ForwardDFT against the DFT sum evaluated directly, over sizes that factor in
 * different ways, and checks that DFT_Shift moves the zero bin to the middle of even and odd
 * lengths.
 */
using System;
using SignalStudio.Component;
using SignalStudio.Component.Engine;
using Xunit;

namespace SignalStudio.Tests
{
	public class DFTTests
	{
		// 8 takes radix 8; 16 = 8·2 merges into 4·4; 30 = 10·3; 45 = 5·3·3 with twiddles; 7 and 13
		// the prime butterfly; 14 = 2·7 mixes both; 1 is the identity.
		[Theory]
		[InlineData(8)]
		[InlineData(16)]
		[InlineData(30)]
		[InlineData(45)]
		[InlineData(7)]
		[InlineData(13)]
		[InlineData(14)]
		[InlineData(1)]
		public void ForwardDFTMatchesTheDFTSum(int count)
		{
			// Seeding with count gives each size the same input on every run, so a failure
			// repeats.
			Random random = new Random(count);
			Complex[] source = new Complex[count];
			for (int i = 0; i < count; i++) source[i] = new Complex(random.NextDouble() - 0.5, random.NextDouble() - 0.5);
			Complex[] dest = new Complex[count];

			new DFT().ForwardDFT(source, ref dest, count);

			for (int k = 0; k < count; k++)
			{
				Complex sum = Complex.Zero;
				// Direct sum X[k] = Σ x[n]·e^(−2πi·k·n/count); each output bin must match it to 9
				// decimal places.
				for (int n = 0; n < count; n++) sum += source[n] * Complex.FromPolarComplex(1, -2 * Math.PI * k * n / count);
				Assert.Equal(sum.Re, dest[k].Re, 9);
				Assert.Equal(sum.Im, dest[k].Im, 9);
			}
		}

		[Fact]
		public void ShiftPutsTheZeroBinInTheMiddle()
		{
			Complex[] even = new Complex[8];
			Complex[] odd = new Complex[7];
			for (int i = 0; i < 8; i++) even[i] = new Complex(i, 0);
			for (int i = 0; i < 7; i++) odd[i] = new Complex(i, 0);

			Complex[] shiftedEven = DFT.DFT_Shift(even);
			Complex[] shiftedOdd = DFT.DFT_Shift(odd);

			// The zero bin goes to index 4 of 8 and to index 3 of 7, so shifted[0] holds input 4
			// in both cases, and the entry just before the zero bin holds the last input, 7 and 6.
			Assert.Equal(0, shiftedEven[4].Re);
			Assert.Equal(4, shiftedEven[0].Re);
			Assert.Equal(7, shiftedEven[3].Re);
			Assert.Equal(0, shiftedOdd[3].Re);
			Assert.Equal(4, shiftedOdd[0].Re);
			Assert.Equal(6, shiftedOdd[2].Re);
		}
	}
}
