/*
 * A console demo that builds a small network from a mask and an activation matrix, runs it on
 * three two-value inputs, trains it toward AND, and runs it again. Main creates the arrays and
 * passes them to NNInitializer, which yields a weight matrix and a threshold vector. Those go into
 * one NNetwork instance that RunTestNetwork and TrainTestNetwork both use, so the training done
 * between the two runs shows up in the second run. The print helpers turn vectors and matrices
 * into space-separated text with one row per line, and Console.ReadKey pauses between steps.
 */
using System;
using System.Linq;
using NeuralNetwork;

namespace NNTesting
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Welcome to the neural network testing program.");
            Console.WriteLine("This program will do three things:");
            Console.WriteLine("1) initialize an XOR neural network.");
            Console.WriteLine("2) Run the neural network.");
            Console.WriteLine("3) Train the neural network into an AND neural network.");
            Console.WriteLine("Please press the any key to begin.");
            Console.WriteLine();
            Console.ReadKey();

            //create the XOR network mask
            double?[] InputLayerMask = { null, null, null, null };
            // The mask is a 4-by-4 array of nullable doubles. Rows 0 and 1 are all null, row 2
            // holds 0 in its first two columns, and row 3 holds 0 in its first three, with null
            // everywhere else; printMatrix shows the null entries as N.
            double?[] HiddenLayerMask = { 0, 0, null, null };
            double?[] OutputLayerMask = { 0, 0, 0, null };
            // InputLayerMask is used as both row 0 and row 1, so those two rows are one array
            // object, and changing an element through either row changes both.
            double?[][] XORNetworkMask = { InputLayerMask, InputLayerMask, HiddenLayerMask, OutputLayerMask };
            Console.WriteLine("This is the network mask we will be using, it is the one for the XOR network."); //prints XOR network mask
            Console.WriteLine(printMatrix(XORNetworkMask));
            Console.WriteLine();
            
            //specify the ActivationMatrix
            double[] First = { 1, 0, 1 };
            double[] Second = { 0, 1, 1 };
            double[] Third = { 0, 0, 1 };
            double[] Fourth = { 1, 1, 0 };
            // Like the mask, the activation matrix has four rows, each holding three values.
            double[][] ActivationMatrix = { First, Second, Third, Fourth };
            Console.WriteLine("This is the activation matrix chosen for this test program."); //prints the activation matrix
            Console.WriteLine(printMatrix(ActivationMatrix));
            Console.WriteLine();

            //Initialize the network
            NNInitializer NetworkInitializer = new NNInitializer(ActivationMatrix, XORNetworkMask);
            // GetWeightMatrix and GetThresholdVector are read only after InitializeNetwork has
            // been called.
            NetworkInitializer.InitializeNetwork();
            double?[][] WeightMatrix = NetworkInitializer.GetWeightMatrix();
            double[] ThresholdVector = NetworkInitializer.GetThresholdVector();
            Console.WriteLine("After initialization this is what the weight matrix comes out as."); //prints weight matrix
            Console.WriteLine(printMatrix(WeightMatrix));
            Console.WriteLine();
            Console.WriteLine("And this is what the threshold vector is"); //prints threshold vector
            Console.WriteLine(printVector(ThresholdVector));
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("Now it's time to move onto step 2).");
            Console.WriteLine("Please press the any key to continue.");
            Console.WriteLine();
            Console.ReadKey();

            //Run the network inserting 3 values
            NNetwork TestNetwork = new NNetwork(WeightMatrix, ThresholdVector, 2, 1);
            RunTestNetwork(TestNetwork);
            Console.WriteLine("As you can see the network gives the right outputs for the XOR logic operator");
            Console.WriteLine();

            Console.WriteLine("And now for step 3).");
            Console.WriteLine("Please press the any key to continue.");
            Console.WriteLine();
            Console.ReadKey(); 
            // Training works on the same instance that was just run, so the second RunTestNetwork
            // call below sees the effect of the three Learn calls.
            TrainTestNetwork(TestNetwork);
            Console.WriteLine();
            Console.WriteLine("We'll now run the network again to see the changes.");
            Console.WriteLine("Please press the any key to continue.");
            Console.WriteLine();
            Console.ReadKey();
            RunTestNetwork(TestNetwork);
            Console.WriteLine("As you can see the network gives the right outputs for the AND logic operator");
            Console.WriteLine();
            
            Console.WriteLine("The weight matrix is now:");
            // This prints the WeightMatrix array that the initializer returned before the network
            // was built.
            Console.WriteLine(printMatrix(WeightMatrix));
            Console.WriteLine();
            Console.WriteLine("Note that the 3rd (hidden) neuron can now never be activated.");
            Console.WriteLine("This may prohibit the network from relearning the XOR logic operator, unless a negative learning rate is used.");
            Console.WriteLine();
            Console.WriteLine("It's now time to say goodbye.");
            Console.WriteLine("Thank you for staying till the end ;)");
            Console.WriteLine("please press the any key to close the program.");
            Console.ReadKey();
        }

        /// <summary>
        /// Runs the network on {true,false}, {false,true} and {true,true}, calling Reset after each
        /// Run and before printing, then prints each input with its output. The opening text names
        /// XOR even when this is called after training.
        /// </summary>
        private static void RunTestNetwork(NNetwork NNTestNetwork) //method that runs the network
        {
            Console.WriteLine("In this part we will run the XOR netork using the input vectors {1, 0}, {0, 1} and {1, 1}.");
            Console.WriteLine("Please note that 1 is true and 0 is false");
            Console.WriteLine("Please press the any key to start.");
            Console.WriteLine();
            Console.ReadKey();
            bool[] InputVector1 = { true, false };
            bool[] InputVector2 = { false, true };
            bool[] InputVector3 = { true, true };
            bool[] OutputVector1 = NNTestNetwork.Run(InputVector1);
            NNTestNetwork.Reset(); //Always reset the network when you are done with a run and 
            Console.WriteLine("The first input vector is:"); //before you want to give new inputs.
            Console.WriteLine(printBoolVector(InputVector1));
            Console.WriteLine("And the first output vector is");
            Console.WriteLine(printBoolVector(OutputVector1));
            Console.WriteLine();
            bool[] OutputVector2 = NNTestNetwork.Run(InputVector2);
            NNTestNetwork.Reset();
            Console.WriteLine("The second input vector is:");
            Console.WriteLine(printBoolVector(InputVector2));
            Console.WriteLine("And the second output vector is");
            Console.WriteLine(printBoolVector(OutputVector2));
            Console.WriteLine();
            bool[] OutputVector3 = NNTestNetwork.Run(InputVector3);
            NNTestNetwork.Reset();
            Console.WriteLine("The third input vector is:");
            Console.WriteLine(printBoolVector(InputVector3));
            Console.WriteLine("And the third output vector is");
            Console.WriteLine(printBoolVector(OutputVector3));
            Console.WriteLine();
        }

        /// <summary>
        /// For each of the same three inputs, the network is run, Learn is called with the desired
        /// AND output and a rate of 0.2, and then the network is reset, so every sample goes Run,
        /// Learn, Reset in that order.
        /// </summary>
        private static void TrainTestNetwork(NNetwork NNTestNetwork) //method that trains the network to be another logic operator (AND in this case)
        {
            Console.WriteLine("In this part we will train the network for the AND operator.");
            Console.WriteLine("Please press the any key to start.");
            Console.WriteLine();
            Console.ReadKey();
            bool[] TrainVector1 = { true, false }; 
            bool[] TrainVector2 = { false, true };
            bool[] TrainVector3 = { true, true };
            bool[] DesiredOutputVector1 = { false };
            bool[] DesiredOutputVector3 = { true };
            bool[] OutputVector1 = NNTestNetwork.Run(TrainVector1);
            NNTestNetwork.Learn(DesiredOutputVector1, 0.2); //train the netwoek on OutputVector1
            NNTestNetwork.Reset(); //resets the network
            Console.WriteLine("The first input vector is:");
            Console.WriteLine(printBoolVector(TrainVector1));
            Console.WriteLine("And the first output vector is");
            Console.WriteLine(printBoolVector(OutputVector1));
            Console.WriteLine();
            bool[] OutputVector2 = NNTestNetwork.Run(TrainVector2);
            // DesiredOutputVector1 ({false}) is reused here because AND of false and true is also
            // false, so no separate second desired vector is defined.
            NNTestNetwork.Learn(DesiredOutputVector1, 0.2); //train the netwoek on OutputVector2
            NNTestNetwork.Reset(); //resets the network
            Console.WriteLine("The second input vector is:");
            Console.WriteLine(printBoolVector(TrainVector2));
            Console.WriteLine("And the second output vector is");
            Console.WriteLine(printBoolVector(OutputVector2));
            Console.WriteLine();
            // OutputVector3 is taken before its own Learn call, so it reflects only the two
            // earlier Learn calls, which is what the message below refers to.
            bool[] OutputVector3 = NNTestNetwork.Run(TrainVector3);
            NNTestNetwork.Learn(DesiredOutputVector3, 0.2); //train the netwoek on OutputVector3
            NNTestNetwork.Reset(); //resets the network
            Console.WriteLine("The third input vector is:");
            Console.WriteLine(printBoolVector(TrainVector3));
            Console.WriteLine("And the third output vector is");
            Console.WriteLine(printBoolVector(OutputVector3));
            Console.WriteLine("This output vector is different because of the previous training that's been done.");
            Console.WriteLine();
        }

        //method to print boolean vectors
        static string printBoolVector(bool[] vector)
        {
            // Each element is followed by a space, so the result ends with a trailing space, and
            // an empty array gives an empty string. Bool values print as True or False.
            string printedVector = "";
            for (int i = 0; i < vector.Count(); i++)
                printedVector += vector[i] + " ";
            return printedVector;
        }

        //method to print a nullables double vector
        static string printVector(double?[] vector)
        {
            string printedVector = "";
            for (int i = 0; i < vector.Count(); i++)
            {
                // Null entries print as N, which is how the mask and the weight matrix show their
                // empty positions.
                if (!vector[i].HasValue)
                    printedVector += "N ";
                else
                    printedVector += vector[i] + " ";
            }
            return printedVector;
        }

        //method to print double vectors
        static string printVector(double[] vector)
        {
            // Same layout as the nullable overload but without the null check; here it prints the
            // threshold vector.
            string printedVector = "";
            for (int i = 0; i < vector.Count(); i++)
                printedVector += vector[i] + " ";
            return printedVector;
        }

        //method to print nullable doubles matrices
        static string printMatrix(double?[][] matrix)
        {
            string printedMatrix = "";
            // Each row is formatted by the printVector overload that matches its element type and
            // ends with Environment.NewLine, so the output ends with a line break, and an empty
            // matrix gives an empty string.
            for (int i = 0; i < matrix.Count(); i++)
                printedMatrix += printVector(matrix[i]) + Environment.NewLine;
            return printedMatrix;
        }

        //method to print doubles matrices
        static string printMatrix(double[][] matrix)
        {
            // Prints the activation matrix the same way as the nullable version, except that rows
            // go to the double[] overload of printVector.
            string printedMatrix = "";
            for (int i = 0; i < matrix.Count(); i++)
                printedMatrix += printVector(matrix[i]) + Environment.NewLine;
            return printedMatrix;
        }
    }
}
