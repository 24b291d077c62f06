using System;

namespace DataTypes
{
	/// <summary>
	/// Summary description for Vector3 (v3d.cs).
	/// </summary>
	public class Vector3
	{
		/// <summary>
		/// These are float components. The double overloads lose precision when they store.
		/// </summary>
		public float x, y, z;

        //Constructor --------------------------------------
        public Vector3()
        {
            x = 0; y = 0; z = 0;
        }
        public Vector3(float px, float py, float pz)
        {
            x = px; y = py; z = pz;
        }
        public Vector3(double px, double py, double pz)
        {
            x = (float)px; y = (float)py; z = (float)pz;
        }
        public Vector3(Vector3 o)
        {
            x = o.x; y = o.y; z = o.z;
        }

		// member access operators
        public float this[int key]
        {
            // Any index other than 0, 1 or 2 reads as 0, and on set it is silently ignored.
            get
            {
                if (key == 0) return x;
                if (key == 1) return y;
                if (key == 2) return z;
                return 0;
            }
            set
            {
                if (key == 0) x = value;
                if (key == 1) y = value;
                if (key == 2) z = value;
            }
        }

		// Vector sum
        public static Vector3 operator +(Vector3 l, Vector3 r)
        {
            return new Vector3(l.x + r.x, l.y + r.y, l.z + r.z);
        }

		// vector diff
        public static Vector3 operator -(Vector3 l, Vector3 r)
        {
            return new Vector3(l.x - r.x, l.y - r.y, l.z - r.z);
        }

		// Negative
        public static Vector3 operator -(Vector3 r)
        {
            return new Vector3(-r.x, -r.y, -r.z);
        }

		// skalar mult. 
		public static Vector3 operator*(float f, Vector3 p)
		{
			return new Vector3(f * p.x, f * p.y, f * p.z);
        }
        /// <summary>
        /// The double factor is cut to float before multiplying.
        /// </summary>
        public static Vector3 operator*(double f, Vector3 p)
        {
            return new Vector3((float)f * p.x, (float)f * p.y, (float)f * p.z);
        }
        public static Vector3 operator*(Vector3 p, float f)
		{
			return new Vector3(f*p.x,f*p.y,f*p.z);
		}

		public static Vector3 operator/(Vector3 p, float f)
		{
			return new Vector3(p.x / f, p.y / f, p.z / f);
        }
        public static Vector3 operator /(Vector3 p, double f)
        {
            return new Vector3(p.x / (float)f, p.y / (float)f, p.z / (float)f);
        }

		//Dot Product
		public static float Dot(Vector3 V1, Vector3 V2)
		{
			return V1.x*V2.x+V1.y*V2.y+V1.z*V2.z;
		}

		//Cross Product
		public static Vector3 Cross(Vector3 V1, Vector3 V2)
		{
			return new Vector3(V1.y*V2.z-V1.z*V2.y, V1.z*V2.x-V1.x*V2.z, V1.x*V2.y-V1.y*V2.x);
		}

		//Magnitude of the vector
		public static float Magnitude(Vector3 V)
		{
			return (float)Math.Sqrt(V.x*V.x + V.y*V.y + V.z*V.z);
        }
        public static float MagnitudeQ(Vector3 V)
        {
            return (float)(V.x * V.x + V.y * V.y + V.z * V.z);
        }

		//Normalize the vector to have a lenght of 1
		public static void Normalize(ref Vector3 V)
		{
			// A zero vector stays zero and is not turned into NaN.
			float length = Magnitude(V);
            if (length != 0) //no divison by 0
			{
				V.x /= length;
				V.y /= length;
				V.z /= length;
			}
		}

		//Bisecting Line of two normalized vectors
        static public Vector3 BisectingLine(Vector3 v1, Vector3 v2)
        {
            // Copies are normalized, so the caller's vectors are not modified.
            Vector3 t1 = new Vector3(v1);
            Vector3 t2 = new Vector3(v2);
            Normalize(ref t1);
            Normalize(ref t2);
            // If v1 and v2 point in opposite directions the sum is zero, and the result is the
            // zero vector.
            Vector3 res = t1 + t2;
            Normalize(ref res);
            return res;
        }

		//Cos between two vectors
		public static double Cos(Vector3 V1, Vector3 V2)
		{
			// This uses the absolute value, so opposite directions count as parallel (cos 1). The
			// result lies in [0,1].
			double num = Math.Abs(Dot(V1,V2));
			double denum = Magnitude(V1)*Magnitude(V2);
			if (Math.Abs(denum) < 1e-8) //no division by 0
			{
				return 0;
			}
			return num/denum;
		}

		//Create 3 normalized orthogonal vectors from 2 semi orthogonal vectors
		public static void CreateCoordSystem(ref Vector3 x, ref Vector3 up, ref Vector3 y)
		{
			Normalize(ref x);

			//Leave Y unchanged if it's not too close to parallel, otherwise choose a  
			//new Y vector 
			//(rounding can put the cos of parallel vectors above 1, hence the Min)
			if(Math.Acos(Math.Min(Cos(x,up),1))*180/3.141<5)
			{  
				up.x = 1; 
				up.y = 0; 
				up.z = 0;
				//x along X would be parallel to that one too, so take Y instead
				if(Math.Abs(x.x)>0.99)
				{
					up.x = 0;
					up.y = 1;
				}
			}   
			// y = up × x, then up = x × y, which makes all three perpendicular. y is normalized,
			// so up has length 1 as well.
			y=Cross(up,x);
			Normalize(ref y);
			up = Cross(x,y);
		}

		//Rotation around one axis

		//Rotate about Y
		public void RotateYRad(double rad)
		{
			double c = Math.Cos(rad);
			double s = Math.Sin(rad);

			double vectorx = x;
			double vectorz = z;

			x = (float)( c*vectorx + s*vectorz);
			z = (float)(-s*vectorx + c*vectorz);
		}

		//Rotates about X with an angle
		public void RotateXRad(double rad)
		{
			double c = Math.Cos(rad);
			double s = Math.Sin(rad);

			double vectory = y;
			double vectorz = z;

			y = (float)(c*vectory - s*vectorz);
			z = (float)(s*vectory + c*vectorz);
		}

		//Rotates about Z with an angle
		public void RotateZRad(double rad)
		{
			double c = Math.Cos(rad);
			double s = Math.Sin(rad);

			double vectorx = x;
			double vectory = y;

			x = (float)(c*vectorx - s*vectory);
			y = (float)(s*vectorx + c*vectory);
		}

		/// <summary>
		/// The rotation is about the line through axisStart and axisEnd, not through the origin.
		/// The axis is normalized here, so its length does not matter. If both points are equal,
		/// the axis is zero.
		/// </summary>
		public void RotateAxisRad(Vector3 axisStart, Vector3 axisEnd,double rad)
		{
			double C = Math.Cos(rad);
			double S = Math.Sin(rad);

			double vectorx = x;
			double vectory = y;
			double vectorz = z;

			double x1= axisStart.x;
			double y1= axisStart.y;
			double z1= axisStart.z;
			Vector3 axis = new Vector3(axisEnd-axisStart);
			Vector3.Normalize(ref axis);
			double u = axis.x;
			double v = axis.y;
			double w = axis.z;
 
			x = (float)( (x1 * (v * v + w * w) - u * (y1 * v + z1 * w - u * vectorx - v * vectory - w * vectorz)) * (1.0 - C) + vectorx*C + (-z1 * v + y1 * w - w * vectory + v * vectorz) * S);
			y = (float)( (y1 * (u * u + w * w) - v * (x1 * u + z1 * w - u * vectorx - v * vectory - w * vectorz)) * (1.0 - C) + vectory*C + ( z1 * u - x1 * w + w * vectorx - u * vectorz) * S);
			z = (float)( (z1 * (u * u + v * v) - w * (x1 * u + y1 * v - u * vectorx - v * vectory - w * vectorz)) * (1.0 - C) + vectorz*C + (-y1 * u + x1 * v - v * vectorx + u * vectory) * S);
		}

		public void RotateXDeg(double deg)
		{
			RotateXRad(deg*Math.PI/180d);
		}

		public void RotateYDeg(double deg)
		{
			RotateYRad(deg*Math.PI/180d);
		}

		public void RotateZDeg(double deg)
		{
			RotateZRad(deg*Math.PI/180d);
		}

		public void RotateAxisDeg(Vector3 axisStart, Vector3 axisEnd,double deg)
		{
			RotateAxisRad(axisStart, axisEnd,deg*Math.PI/180d);
		}

		//Same as RX(A), RY(B)RZ(C) with radians
		public void RotateABCRad(double radA, double radB, double radC)
		{
			// The rotations run in the order Z(A), Y(B), X(C) on the vector, so it comes out as
			// Rx*Ry*Rz*v. That is the reverse composition of Matrix44's Rz*Ry*Rx.
			Vector3 vtemp = new Vector3(this);
			vtemp.RotateZRad(radA);
			vtemp.RotateYRad(radB);
			vtemp.RotateXRad(radC);
			x = vtemp.x; y=vtemp.y; z=vtemp.z;
		}

		//Same as RX(A), RY(B)RZ(C)
		public void RotateABCDeg(Vector3 abc)
		{
			double a = abc.x/180d*Math.PI;
			double b = abc.y/180d*Math.PI;
			double c = abc.z/180d*Math.PI;
			RotateABCRad(a,b,c);

		}

        //Rotates about a 3d Axis with an angle
        public void RotateFreeRad(Vector3 axis, double rad)
        {
            double co = Math.Cos(rad);
            double si = Math.Sin(rad);

            double vectorx = x;
            double vectory = y;
            double vectorz = z;

            x = (float)(vectorx*(axis.x * axis.x * (1 - co) + co) + vectory * (axis.x * axis.y * (1 - co) - axis.z * si) + vectorz * (axis.x * axis.z * (1 - co) + axis.y * si));
            y = (float)(vectorx*(axis.y*axis.x*(1-co) + axis.z*si) + vectory * (axis.y * axis.y *(1-co) + co) + vectorz * (axis.y * axis.z *(1-co)-axis.x*si));
            z = (float)(vectorx*(axis.z*axis.x*(1-co) - axis.y*si) + vectory * (axis.z * axis.y *(1-co) + axis.x * si) + vectorz * (axis.z *axis.z*(1-co)+co));

        }

		public double[] ToArray()
		{
			return new double[3]{x, y, z};
        }
        public float[] ToFloatArray()
        {
            return new float[3]{x, y, z};
        }
        public double[] ToOpenGLArray()
        {
            // This maps to a y-up frame: (x, y, z) becomes (x, z, -y).
            return new double[3] { x, z, -y };
        }

        public override string ToString()
        {
            return "( " + x.ToString("0.#") + " " + y.ToString("0.#") + " " + z.ToString("0.#") + ")";
        }
	}
}
