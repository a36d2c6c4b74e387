// Stand-in for the NLREG nonlinear regression ActiveX (NLREGCOMLib), written from its one caller,
// clsSURFACEs.BestFitCircleTo3Dpoints. CompileFile reads the statements that caller writes
// (Variable, Parameter(s), Constant, Double, Constrain, ITERATIONS, TOLERANCE, assignments,
// Function, Data rows); Compute finds the parameters that minimise the sum of squares of the
// Function value over the data rows, with MathNet's BFGS minimizer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Optimization;

namespace NLREGCOMLib
{
    public class NLREG
    {
        static readonly Dictionary<string, Func<double, double>> Functions = new Dictionary<string, Func<double, double>>(StringComparer.OrdinalIgnoreCase)
        {
            { "sqrt", Math.Sqrt }, { "abs", Math.Abs }, { "sin", Math.Sin }, { "cos", Math.Cos }, { "atan", Math.Atan },
        };

        Dictionary<string, int> slots;          // every declared name -> its index in the value array
        HashSet<string> doubles;                // names that assignment statements may set
        List<double> values;                    // constants and start values, by slot
        List<int> variables, parameters;        // slots, in declaration order
        List<double> lower, upper;              // Constrain bounds per parameter (NaN = none)
        List<Action<double[]>> steps;           // assignment statements, in program order
        Func<double[], double> function;
        List<double[]> rows;
        int iterations;
        double tolerance;
        double[] result;

        string src;
        int pos;

        public int Initialize(int options)
        {
            slots = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            doubles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            values = new List<double>();
            variables = new List<int>(); parameters = new List<int>();
            lower = new List<double>(); upper = new List<double>();
            steps = new List<Action<double[]>>();
            function = null;
            rows = new List<double[]>();
            iterations = 500; tolerance = 1E-10;
            result = new double[0];
            return 0;
        }

        /// <summary>Returns 1 when the program compiled, 0 when a statement was not understood.</summary>
        public int CompileFile(string path)
        {
            Initialize(0);
            try
            {
                string[] statements = File.ReadAllText(path).Split(';');
                int i = 0;
                for (; i < statements.Length; i++)
                {
                    string st = statements[i].Trim();
                    if (st == "") continue;
                    string word = st.Split(' ', '\t', '\r', '\n')[0];
                    string rest = st.Substring(word.Length).Trim();
                    switch (word.ToLowerInvariant())
                    {
                        case "variable":
                            foreach (string name in rest.Split(',')) variables.Add(Declare(name, 0));
                            break;
                        case "parameter": case "parameters":
                            foreach (string item in rest.Split(','))
                            {
                                string[] nv = item.Split('=');
                                parameters.Add(Declare(nv[0], nv.Length > 1 ? Constant(nv[1]) : 0));
                                lower.Add(double.NaN); upper.Add(double.NaN);
                            }
                            break;
                        case "constant":
                            foreach (string item in rest.Split(','))
                            {
                                string[] nv = item.Split('=');
                                if (nv.Length != 2) throw new FormatException(st);
                                Declare(nv[0], Constant(nv[1]));
                            }
                            break;
                        case "double":
                            foreach (string name in rest.Split(',')) { Declare(name, 0); doubles.Add(name.Trim()); }
                            break;
                        case "constrain":
                            {
                                string[] nv = rest.Split('='), lh = nv[1].Split(',');
                                int k = parameters.IndexOf(slots[nv[0].Trim()]);
                                if (nv.Length != 2 || lh.Length != 2 || k < 0) throw new FormatException(st);
                                lower[k] = Constant(lh[0]); upper[k] = Constant(lh[1]);
                            }
                            break;
                        case "iterations":
                            iterations = int.Parse(rest, CultureInfo.InvariantCulture);
                            break;
                        case "tolerance":
                            tolerance = double.Parse(rest, CultureInfo.InvariantCulture);
                            break;
                        case "function":
                            function = Compile(rest);
                            break;
                        case "data":
                            i++;
                            goto Data;
                        default:
                            {
                                string[] nv = st.Split(new[] { '=' }, 2);
                                string name = nv[0].Trim();
                                if (nv.Length != 2 || !doubles.Contains(name)) throw new FormatException(st);
                                int k = slots[name];
                                Func<double[], double> f = Compile(nv[1]);
                                steps.Add(v => v[k] = f(v));
                            }
                            break;
                    }
                }
            Data:
                // one row per line (or per ';'), the values in Variable order; extra columns are ignored
                foreach (string row in string.Join(";", statements.Skip(i)).Split(new[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (row.Trim() == "") continue;
                    double[] r = row.Split(',', ' ', '\t').Where(s => s != "").Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    if (r.Length < variables.Count) throw new FormatException(row);
                    rows.Add(r);
                }
                if (function == null || rows.Count == 0) return 0;
                result = parameters.Select(k => values[k]).ToArray();
                return 1;
            }
            catch (Exception)
            {
                Initialize(0);
                return 0;
            }
        }

        /// <summary>Fits the parameters; 0 when it converged, 2 when it stopped short (the best fit found is kept).</summary>
        public int Compute()
        {
            if (function == null) return 1;
            int n = parameters.Count;
            double[] v = values.ToArray();
            // A constrained parameter is searched as q with p = lo + (hi - lo)(1 + sin q)/2, so it
            // never leaves its range.
            Func<int, double, double> toP = (j, q) => double.IsNaN(lower[j]) ? q : lower[j] + (upper[j] - lower[j]) * (1 + Math.Sin(q)) / 2;
            Vector<double> start = Vector<double>.Build.Dense(n, j => double.IsNaN(lower[j]) ? result[j]
                : Math.Asin(Math.Max(-1, Math.Min(1, 2 * (result[j] - lower[j]) / (upper[j] - lower[j]) - 1))));
            // The sum of squares of the Function over the data rows; result keeps the lowest seen.
            double best = double.MaxValue;
            Func<Vector<double>, double> sum = q =>
            {
                for (int j = 0; j < n; j++) v[parameters[j]] = toP(j, q[j]);
                double s = 0;
                foreach (double[] row in rows)
                {
                    for (int j = 0; j < variables.Count; j++) v[variables[j]] = row[j];
                    foreach (Action<double[]> step in steps) step(v);
                    s += Math.Pow(function(v), 2);
                }
                if (s < best) { best = s; result = Enumerable.Range(0, n).Select(j => toP(j, q[j])).ToArray(); }
                return s;
            };
            Func<Vector<double>, Vector<double>> gradient = q => Vector<double>.Build.Dense(n, j =>
            {
                double h = 1E-6 * Math.Max(1, Math.Abs(q[j]));
                Vector<double> a = q.Clone(), b = q.Clone();
                a[j] += h; b[j] -= h;
                return (sum(a) - sum(b)) / (2 * h);
            });
            try
            {
                // BFGS on the sum of squares: Levenberg-Marquardt on the Function values crawls on
                // this kind of model (the distance to a circle) and used up the ITERATIONS short of
                // the fit. A gradient below ~1E-8, or a relative step below ~1E-10, is lost in the
                // rounding of the numerical derivatives, so a finer TOLERANCE would only wander.
                new BfgsMinimizer(Math.Max(tolerance, 1E-8), Math.Max(tolerance, 1E-10), tolerance, iterations)
                    .FindMinimum(ObjectiveFunction.Gradient(sum, gradient), start);
                return 0;
            }
            catch (Exception)
            {
                return 2;
            }
        }

        /// <summary>The fitted value of the index-th declared Parameter (Constants are not counted).</summary>
        public double ParameterValue(int index, int which)
        {
            return result[index];
        }

        int Declare(string name, double value)
        {
            name = name.Trim();
            if (name == "" || !char.IsLetter(name[0]) || !name.All(c => char.IsLetterOrDigit(c) || c == '_')) throw new FormatException(name);
            slots.Add(name, values.Count);
            values.Add(value);
            return values.Count - 1;
        }

        double Constant(string text)
        {
            return Compile(text)(values.ToArray());
        }

        // recursive descent: sum = product {+|- product}; product = unary {*|/ unary};
        // unary = -unary | primary [^ unary]; primary = number | name | f(sum) | (sum)
        Func<double[], double> Compile(string text)
        {
            src = text; pos = 0;
            Func<double[], double> f = Sum();
            if (Peek() != '\0') throw new FormatException(text);
            return f;
        }

        char Peek()
        {
            while (pos < src.Length && char.IsWhiteSpace(src[pos])) pos++;
            return pos < src.Length ? src[pos] : '\0';
        }

        Func<double[], double> Sum()
        {
            Func<double[], double> f = Product();
            for (char c = Peek(); c == '+' || c == '-'; c = Peek())
            {
                pos++;
                Func<double[], double> a = f, b = Product();
                f = c == '+' ? (Func<double[], double>)(v => a(v) + b(v)) : v => a(v) - b(v);
            }
            return f;
        }

        Func<double[], double> Product()
        {
            Func<double[], double> f = Unary();
            for (char c = Peek(); c == '*' || c == '/'; c = Peek())
            {
                pos++;
                Func<double[], double> a = f, b = Unary();
                f = c == '*' ? (Func<double[], double>)(v => a(v) * b(v)) : v => a(v) / b(v);
            }
            return f;
        }

        Func<double[], double> Unary()
        {
            if (Peek() == '-') { pos++; Func<double[], double> a = Unary(); return v => -a(v); }
            Func<double[], double> b = Primary();
            if (Peek() != '^') return b;
            pos++;
            Func<double[], double> e = Unary();
            return v => Math.Pow(b(v), e(v));
        }

        Func<double[], double> Primary()
        {
            char c = Peek();
            int start = pos;
            if (c == '(')
            {
                pos++;
                Func<double[], double> a = Sum();
                if (Peek() != ')') throw new FormatException(src);
                pos++;
                return a;
            }
            if (char.IsDigit(c) || c == '.')
            {
                while (pos < src.Length && (char.IsDigit(src[pos]) || src[pos] == '.'
                    || char.ToUpperInvariant(src[pos]) == 'E' || (src[pos] == '-' || src[pos] == '+') && char.ToUpperInvariant(src[pos - 1]) == 'E')) pos++;
                double d = double.Parse(src.Substring(start, pos - start), CultureInfo.InvariantCulture);
                return v => d;
            }
            if (!char.IsLetter(c)) throw new FormatException(src);
            while (pos < src.Length && (char.IsLetterOrDigit(src[pos]) || src[pos] == '_')) pos++;
            string name = src.Substring(start, pos - start);
            if (Peek() == '(')
            {
                Func<double, double> fn = Functions[name];
                pos++;
                Func<double[], double> a = Sum();
                if (Peek() != ')') throw new FormatException(src);
                pos++;
                return v => fn(a(v));
            }
            if (string.Equals(name, "PI", StringComparison.OrdinalIgnoreCase)) return v => Math.PI;
            int k = slots[name];
            return v => v[k];
        }
    }
}
