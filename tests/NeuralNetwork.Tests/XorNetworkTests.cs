/*
 * Tests that a four-unit network, built by NNInitializer from a weight mask, computes XOR and that
 * Learn retrains it to AND. Helpers wrap the initializer's weights and thresholds in an NNetwork
 * and run one input at a time.
 */
using Xunit;

namespace NeuralNetwork.Tests
{
    /// <summary>
    /// Each test builds the XOR network the way Program.Main does, including its shared input mask row.
    /// </summary>
    public class XorNetworkTests
    {
        private static NNInitializer InitializeXor()
        {
            // The all-null row gives the input units no incoming weights. Rows 0 and 1 hold this
            // same array object, so a write through either row shows in both.
            double?[] InputLayerMask = { null, null, null, null };
            double?[][] XORNetworkMask = { InputLayerMask, InputLayerMask, new double?[] { 0, 0, null, null }, new double?[] { 0, 0, 0, null } };
            double[][] ActivationMatrix = { new double[] { 1, 0, 1 }, new double[] { 0, 1, 1 }, new double[] { 0, 0, 1 }, new double[] { 1, 1, 0 } };
            NNInitializer NetworkInitializer = new NNInitializer(ActivationMatrix, XORNetworkMask);
            NetworkInitializer.InitializeNetwork();
            return NetworkInitializer;
        }

        private static NNetwork CreateXorNetwork()
        {
            NNInitializer NetworkInitializer = InitializeXor();
            // Units 0 and 1 take the input, unit 2 is hidden, and unit 3 (index n - o) is the
            // output.
            return new NNetwork(NetworkInitializer.GetWeightMatrix(), NetworkInitializer.GetThresholdVector(), 2, 1);
        }

        private static bool RunOnce(NNetwork Network, params bool[] InputVector)
        {
            bool Output = Network.Run(InputVector)[0];
            // Run only ever switches units on, so without Reset a unit fired by one input stays on
            // for the next.
            Network.Reset();
            return Output;
        }

        [Fact]
        public void InitializeNetworkSolvesTheXorWeightsAndThresholds()
        {
            NNInitializer NetworkInitializer = InitializeXor();
            double?[][] WeightMatrix = NetworkInitializer.GetWeightMatrix();

            Assert.Equal(new double?[] { null, null, null, null }, WeightMatrix[0]);
            Assert.Equal(new double?[] { 0.5, 0.5, null, null }, WeightMatrix[2]);
            Assert.Equal(1, WeightMatrix[3][0].Value, 9);
            Assert.Equal(1, WeightMatrix[3][1].Value, 9);
            Assert.Equal(-2, WeightMatrix[3][2].Value, 9);
            Assert.Null(WeightMatrix[3][3]);
            Assert.Equal(new double[] { 0, 0, 1, 1 }, NetworkInitializer.GetThresholdVector());
        }

        [Fact]
        public void RunGivesXor()
        {
            NNetwork TestNetwork = CreateXorNetwork();

            // For true,false, unit 2 sums 0.5, below its threshold of 1. Unit 3 sums 1, which
            // reaches its threshold, so it fires. For true,true, unit 2 fires and unit 3 sums 1 +
            // 1 - 2 = 0.
            Assert.True(RunOnce(TestNetwork, true, false));
            Assert.True(RunOnce(TestNetwork, false, true));
            Assert.False(RunOnce(TestNetwork, true, true));
        }

        [Fact]
        public void LearnTrainsXorIntoAnd()
        {
            NNetwork TestNetwork = CreateXorNetwork();
            bool[][] TrainVectors = { new[] { true, false }, new[] { false, true }, new[] { true, true } };
            bool[][] DesiredOutputs = { new[] { false }, new[] { false }, new[] { true } };
            for (int k = 0; k < TrainVectors.Length; ++k)
            {
                TestNetwork.Run(TrainVectors[k]);
                // For true,false with target false, unit 3's weight from unit 0 drops by 0.2 × its
                // full sum of 1, to 0.8. Unit 2's drops by 0.2 × (1 - 0.5), to 0.4.
                TestNetwork.Learn(DesiredOutputs[k], 0.2);
                TestNetwork.Reset();
                Assert.Equal(DesiredOutputs[k][0], RunOnce(TestNetwork, TrainVectors[k]));
            }

            double?[][] WeightMatrix = TestNetwork.GetWeightMatrix();
            Assert.Equal(0.36, WeightMatrix[2][0].Value, 9);
            Assert.Equal(0.352, WeightMatrix[2][1].Value, 9);
            Assert.Equal(0.68, WeightMatrix[3][0].Value, 9);
            Assert.Equal(0.704, WeightMatrix[3][1].Value, 9);
            Assert.False(RunOnce(TestNetwork, true, false));
            Assert.False(RunOnce(TestNetwork, false, true));
            Assert.True(RunOnce(TestNetwork, true, true));
        }
    }
}
