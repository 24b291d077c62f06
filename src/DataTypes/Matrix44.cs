/*
 * Stores a 4x4 homogeneous transform as 16 floats in row-major order and supplies the operations
 * that build, combine, invert and read it. The upper-left 3x3 block is the rotation and column 3
 * the translation; most setters write only one of these parts, so rotation and translation can be
 * set in either order without overwriting each other. Euler angles follow a Z-Y-X convention:
 * SetRotationABCDeg and ABCToMatrix both produce Rz(A)*Ry(B)*Rx(C) from degrees, and MatrixToABC
 * recovers A, B, C from that form. Vectors multiplied by the matrix are treated as points with w =
 * 1, and GetOpenGLMatrix exports the transpose as a column-major array.
 */
using System;
namespace DataTypes
{
	/// <summary>
	/// Summary description for Matrix44.
	/// </summary>
	public class Matrix44
	{
		/// <summary>
		/// Element (row, col) lives at index 4*row+col, which is what both indexers compute. Column
		/// 3, rows 0-2, holds the translation, and the bottom row is 0 0 0 1 for the transforms
		/// built here.
		/// </summary>
		public float[] mat = new float[16];
//				0		1	  2		3
//				4		5	  6		7
//				8		9	  10    11
//				12		13	  14	15

		double deg2rad=0.017453292519943295;
		/// <summary>
		/// Degree/radian factors used by MatrixToABC, GetAxisAngle and RotateAxisAngle; the other
		/// methods convert with Math.PI inline.
		/// </summary>
		double rad2deg=57.29577951308232;

		//Constructor --------------------------------------
		public Matrix44()
		{
			// Starts as the identity, so a fresh matrix maps every point to itself and the setters
			// can fill in only the parts they need.
			for(int i=0;i<16;i++)
			{
				mat[i]=0;
			}
			mat[0]=1;
			mat[5]=1;
			mat[10]=1;
			mat[15]=1;
		}
        /// <summary>
        /// Copies all 16 values into this instance's own array, so later changes to the copy do not
        /// reach orig; inverse relies on this to work in place.
        /// </summary>
        public Matrix44(Matrix44 orig)
        {
            for (int i = 0; i < 16; i++)
            {
                mat[i] = orig.mat[i];
            }
        }
		/// <summary>
		/// Places x, y and z as columns 0-2 and p as column 3, with bottom row 0 0 0 1.
		/// </summary>
		public Matrix44(Vector3 x, Vector3 y, Vector3 z, Vector3 p)
		{
			mat[0]=x.x;	mat[4]=x.y;	mat[8]=x.z;	mat[12]=0;
			mat[1]=y.x;	mat[5]=y.y;	mat[9]=y.z;	mat[13]=0;
			mat[2]=z.x;	mat[6]=z.y;	mat[10]=z.z;	mat[14]=0;
			mat[3]=p.x;	mat[7]=p.y;	mat[11]=p.z;	mat[15]=1;
		}

		/// <summary>
		/// This constructor sets the 3x3 rotation and column 3. The bottom row becomes 0 0 0 1,
		/// as in the other constructors.
		/// </summary>
		public Matrix44(Vector3 xyz, Vector3 abc)
		{
			SetRotationABCDeg(abc);
			SetColumnVector(3,xyz);
			mat[15]=1;
		}

		//Operations ------------------------------------------
        public float this[int i]
        {
            get { return (mat[i]); }
            set { mat[i] = value; }
        }
        /// <summary>
        /// Row-major access to mat[4*i+j]; i and j are not checked individually, so for example
        /// [0,4] reaches element [1,0].
        /// </summary>
        public float this[int i, int j]
		{
			get{ return(mat[4*i+j]);	}		
			set{ mat[4*i+j] = (float)value;}
		}

		//each vector is being stored
		public Vector3 GetColumnVector(int col)
		{
			// Only rows 0-2 are read; for column 3 this gives the translation.
			return new Vector3(this[0,col],this[1,col], this[2,col]);
		}

		public void SetColumnVector(int col, Vector3 v)
		{
			// Writes rows 0-2 only, so row 3 of that column keeps its value.
			this[0,col] = v[0];
			this[1,col] = v[1];
			this[2,col] = v[2];
		}

		public Vector3 GetRowVector(int row)
		{
			return new Vector3(this[row,0],this[row,1], this[row,2]);
		}

		public bool IsIdentity()
		{
			// Every one of the 16 entries is compared exactly, without a tolerance, so a matrix
			// built from sines and cosines that are only nearly 0 or 1 reports false.
			bool ident = true;
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					if (i == j)
					{
						if (this[i,j] != 1d)
						{
							ident = false;
						}
					}
					else
					{
						if (this[i, j] != 0d)
						{
							ident = false;
						}
					}
				}
			}
			return ident;
		}

		//Multiply with Matix
		public static Matrix44 operator *(Matrix44 a,Matrix44 b)
		{
			// res starts as the identity, but the loops below overwrite every entry.
			Matrix44 res=new Matrix44();
			int i;
			int j;
            for (j = 0; j < 4; j++)
            {

				for(i=0;i<4;i++)
				{
					int k;
					float val=0;

					for(k=0;k<4;k++)
					{
						// The sum runs over a[j,k]*b[k,i], which gives res[j,i] as the ordinary
						// row-by-column product, so a*b as written equals a times b in the usual
						// sense. Swapping the operands changes the result.
						val=val+a[j,k]*b[k,i];
					}

                res[j, i] = val;
				}
            }
			return(res);
		}

		/*		 Translations		 */

		//Multiply with Vector3
		public static Vector3 operator *(Matrix44 m, Vector3 v)
		{
			Vector3 vr = new Vector3();

			// v is treated as a point with w = 1, so column 3 adds the translation; row 3 is not
			// used and nothing is divided by w. Example: with identity rotation and translation
			// (1,2,3), the point (0,0,0) maps to (1,2,3).
			vr.x = m[0,0]*v.x+m[0,1]*v.y+m[0,2]*v.z+m[0,3]*1;
			vr.y = m[1,0]*v.x+m[1,1]*v.y+m[1,2]*v.z+m[1,3]*1;
			vr.z = m[2,0]*v.x+m[2,1]*v.y+m[2,2]*v.z+m[2,3]*1;

			return vr;
		}

		/// <summary>
		/// Angles are in degrees: A about z, B about y, C about x, and the entries written equal
		/// Rz(A)*Ry(B)*Rx(C). Only the 3x3 block changes.
		/// </summary>
		public void ABCToMatrix(float A, float B, float C)
		{
			float c_rad = 1f/180f*(float)Math.PI;

			float aA=A*c_rad;
			float aB=B*c_rad;
			float aC=C*c_rad;
			float sA=(float)Math.Sin(aA);
			float cA=(float)Math.Cos(aA);
			float sB=(float)Math.Sin(aB);
			float cB=(float)Math.Cos(aB);
			float sC=(float)Math.Sin(aC);
			float cC=(float)Math.Cos(aC);

			this[0,0]=cA*cB;  		this[0,1]=cA*sB*sC-sA*cC;   this[0,2]=cA*sB*cC+sA*sC;
			this[1,0]=sA*cB;  		this[1,1]=sA*sB*sC+cA*cC;   this[1,2]=sA*sB*cC-cA*sC;
			this[2,0]=-sB;  		this[2,1]=cB*sC;			this[2,2]=cB*cC;
		}

		public void MatrixToABC(ref float A, ref float B, ref float C)
		{
			double cA;
			double eps = 0.001d;
			// aA holds the y-angle, returned as B. It comes from -m[2,0] = sin B and cos B =
			// sqrt(m00²+m10²) >= 0, so it lies in [-90°, 90°].
			double aA = Math.Atan2(-this[2,0] , Math.Sqrt(this[0,0]*this[0,0] + this[1,0]*this[1,0]));
			double aB,aC;
			// Within 0.001 rad of +90°, cos B is about 0 and A and C cannot be separated, so A is
			// set to 0 and all of the z-x rotation goes into C. Here m[0,1] = sin(C-A) and m[1,1]
			// = cos(C-A), so atan2 gives C when A = 0.
			if (Math.Abs(aA - (Math.PI/2d)) < eps)
			{
				aB = 0d;
				aC = Math.Atan2(this[0,1] , this[1,1]);
			}
			else if (Math.Abs(aA + (Math.PI/2d)) < eps)
			{
				// At B = -90° the same entries are -sin(A+C) and cos(A+C), hence the minus sign.
				aB = 0d;
				aC = -Math.Atan2(this[0,1] , this[1,1]);
			}
			else
			{
				// cos B is positive here, so dividing by it keeps the signs atan2 needs. Example:
				// a pure 30° z-rotation has m00=0.866, m10=0.5, m20=0, giving B=0,
				// A=atan2(0.5,0.866)=30°, C=0.
				cA = Math.Cos(aA);
				aB = Math.Atan2(this[1,0]/cA , this[0,0]/cA);
				aC = Math.Atan2(this[2,1]/cA , this[2,2]/cA);
			}
			aB = aB*rad2deg;
			aA = aA*rad2deg;
			aC = aC*rad2deg;
			// aB becomes A and aA becomes B; the local names are swapped relative to the outputs.
			A = (float)aB;
			B = (float)aA;
			C = (float)aC;
		}

		public void MatrixToABC(ref double A,ref double B,ref double C)
		{
			// The incoming values are only cast and then overwritten, so they do not affect the
			// result, which carries float precision.
			float A1 = (float)A;
			float B1 = (float)B;
			float C1 = (float)C;
			MatrixToABC(ref A1,ref B1,ref C1);
			A = A1; B = B1; C = C1;

		}

		public void SetRotationDeg(string axis,double ang)
		{
			SetRotationRad(axis, ang * Math.PI / 180d);
        }
		public void SetRotationRad(string axis,double ang)
		{
			float c = (float)Math.Cos(ang);
			float s = (float)Math.Sin(ang);

            // The axis must be exactly "x", "y" or "z" in lower case; anything else throws. Only
            // the 3x3 block is written.
            if (axis == "x")
            {
                this[0, 0] = 1f; this[0, 1] = 0f; this[0, 2] = 0f;
                this[1, 0] = 0f; this[1, 1] = c; this[1, 2] = -s;
                this[2, 0] = 0f; this[2, 1] = s; this[2, 2] = c;
            }
            else if (axis == "y")
            {
                this[0, 0] = c; this[0, 1] = 0f; this[0, 2] = s;
                this[1, 0] = 0f; this[1, 1] = 1f; this[1, 2] = 0f;
                this[2, 0] = -s; this[2, 1] = 0f; this[2, 2] = c;
            }
            else if (axis == "z")
            {
                this[0, 0] = c; this[0, 1] = -s; this[0, 2] = 0f;
                this[1, 0] = s; this[1, 1] = c; this[1, 2] = 0f;
                this[2, 0] = 0f; this[2, 1] = 0f; this[2, 2] = 1f;
            }
            else
            {
                throw new Exception("in Matrix44: Axis descriptor not known");
            }
		}

		public void SetRotationABCDeg(Vector3 ori)
		{
			// The x, y and z of ori are taken as the z-, y- and x-angles a, b and c.
			SetRotationABCDeg((double)ori.x,(double)ori.y,(double)ori.z);
		}
		public void SetRotationABCDeg(double a, double b, double c)
		{
			//Z -> Y -> X rotation
			Matrix44 alpha = new Matrix44(); //normal z
			Matrix44 beta = new Matrix44();
			Matrix44 gamma = new Matrix44();
			// Each helper starts as the identity, so the products carry no translation; the result
			// is Rz(a)*Ry(b)*Rx(c), matching ABCToMatrix.
			alpha.SetRotationDeg("z",a);
			beta.SetRotationDeg("y",b);
			alpha =alpha* beta;
			gamma.SetRotationDeg("x", c);
			alpha = alpha * gamma;

			// Only the 3x3 block is copied, which keeps this matrix's translation column and
			// bottom row.
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					this[i,j] = alpha[i,j];
				}
			}
        }

		public void SetTranslation(float x, float y, float z)
		{
			this[0,3] = x;
			this[1,3] = y;
			this[2,3] = z;
		}

		public void SetTranslation(double x, double y, double z)
		{
			this[0,3] = (float)x;
			this[1,3] = (float)y;
			this[2,3] = (float)z;
		}

		//Axis and angle for rotation matrix
		public void GetAxisAngle(ref Vector3 axis, ref double angle)
		{
			double aa=0;
			// For a rotation matrix, cos(angle) = (trace - 1) / 2. Clamping keeps rounding from
			// pushing it outside [-1, 1], where Acos returns NaN; angle ends in degrees in [0,
			// 180].
			double tlimit = (Trace()-1)/2;
			if (tlimit > 1) tlimit = 1;
			if (tlimit < -1) tlimit = -1;
			aa = Math.Acos(tlimit);
			angle = aa * rad2deg;

			// At angle 0 any axis is valid, so +z is returned instead of dividing by sin 0. Near
			// 180° sin is also close to 0, so the axis comes from R + I = 2*axis*axis^T instead:
			// its column with the largest diagonal entry points along the axis.
			if (Math.Abs(angle) > 179.99)
			{
				int c = 0;
				if (this[1,1] > this[c,c]) c = 1;
				if (this[2,2] > this[c,c]) c = 2;
				axis = GetColumnVector(c);
				// Adding 1 to the diagonal entry turns column c of R into column c of R + I.
				axis[c] = axis[c] + 1;
				Vector3.Normalize(ref axis);
			}
			else if (Math.Abs(angle) > 0.00001)
			{
				axis = new Vector3();
				// R - R^T equals 2·sin(angle) times the cross-product matrix of the axis, so these
				// differences divided by 2 sin give the axis. Example: a 90° z-rotation has m10=1,
				// m01=-1 and trace 1, so angle = 90 and axis = (0,0,2)/2 = (0,0,1).
				axis.x = this[2,1] - this[1,2];
				axis.y = this[0,2] - this[2,0];
				axis.z = this[1,0] - this[0,1];
				axis = axis / (2*Math.Sin(aa));
            }
			else
			{
				axis = new Vector3(0d,0d,1d);
			}

		}

		public void RotateAxisAngle(Vector3 axis, double angle)
		{
            // angle is in degrees; below 0.0001 the matrix is left unchanged.
            if (Math.Abs(angle) < 0.0001) return;

            double cosa=Math.Cos(angle*deg2rad);
            double sina=Math.Sin(angle*deg2rad);
            // The three columns of the 3x3 block are rotated by Rodrigues' formula, which yields a
            // pure rotation only for a unit-length axis. Because the columns are rotated, the
            // result is Rot(axis, angle) * R; column 3 is not changed. bz holds column 1 and by
            // holds column 2.
            Vector3 bx = new Vector3(this[0, 0], this[1, 0], this[2, 0]);
            Vector3 bz = new Vector3(this[0, 1], this[1, 1], this[2, 1]);
            Vector3 by = new Vector3(this[0, 2], this[1, 2], this[2, 2]);

            bx = cosa * bx + sina * Vector3.Cross(axis, bx) + Vector3.Dot(axis, bx) * (1 - cosa) * axis;
			bz = cosa * bz + sina * Vector3.Cross(axis, bz) + Vector3.Dot(axis, bz) * (1 - cosa) * axis;
			by = cosa * by + sina * Vector3.Cross(axis, by) + Vector3.Dot(axis, by) * (1 - cosa) * axis;

			this[0, 0] = bx.x; this[1, 0] = bx.y; this [2, 0] = bx.z;
			this[0, 1] = bz.x; this[1, 1] = bz.y; this [2, 1] = bz.z;
			this[0, 2] = by.x; this[1, 2] = by.y; this [2, 2] = by.z;
		}

		//stuff needed for homogenous transformation matrices (time invariant at the moment)
        public double Trace()
        {
            // Sums only the 3x3 diagonal and leaves out [3,3], which is what the axis-angle
            // formula in GetAxisAngle needs.
            return this[0, 0] + this[1, 1] + this[2, 2];
        }		
		
		public void transpose()
        {
            for (int i = 0; i < 4; i++)
            {
                // All 4x4 entries are transposed in place, so the translation moves into row 3;
                // starting j at i+1 swaps each pair once.
                for (int j = i + 1; j < 4; j++)
                {
                    float temp = this[i, j];
                    this[i, j] = this[j, i];
                    this[j, i] = temp;
                }
            }
        }


        //invert Matrix
        public static Matrix44 inverse(Matrix44 orig)
        {
            // Works on a copy, so orig is unchanged; the elimination below inverts A in place with
            // full pivoting.
            Matrix44 A = new Matrix44(orig);
            int i, j, k;

            int[] ipvt = new int[4];     //old variable (gets reordered)
            int[] icol = new int[4];     //new (permanent) variable
            float hv, pivinv;                    //working variables

            //Det of orig
            float det = 1.0f;

            for (i = 0; i < 4; i++)
            {
                // The pivot is the largest-magnitude entry of rows i..3 and columns i..3. The
                // strict > keeps the earlier entry on ties, and ipvt/icol record where it was
                // found.
                pivinv = A[i, i];
                ipvt[i] = i;
                icol[i] = i;

                //find pivot element
                for (j = i; j < 4; j++)
                {
                    for (k = i; k < 4; k++)
                    {
                        if (Math.Abs(A[j, k]) > Math.Abs(pivinv))
                        {
                            ipvt[i] = j;
                            icol[i] = k;
                            pivinv = A[j, k];
                        }
                    }
                }

                // det is the running product of the pivots; once its magnitude falls below 1e-10
                // the matrix is treated as singular and an Exception is thrown.
                det *= pivinv;

                if (Math.Abs(det) < 0.0000000001d)
                {
                    throw new Exception("Inverse: Determinant is zero");
                }


                /********* Reordering ***********/
                j = ipvt[i];
                // The pivot row and column are swapped into position i, and the line swapped out
                // is negated.
                if (j != i) //row reordering
                {
                    for (k = 0; k < 4; k++)
                    {
                        hv = -A[i, k];
                        A[i, k] = A[j, k];
                        A[j, k] = hv;
                    }
                }
                k = icol[i];
                if (k != i) //collumn reordering
                {
                    for (j = 0; j < 4; j++)
                    {
                        hv = -A[j, i];
                        A[j, i] = A[j, k];
                        A[j, k] = hv;
                    }
                }

                // In-place exchange step: the pivot column is scaled by -1/pivot, the other
                // entries get hv*A[i,k] added, the pivot row is scaled by 1/pivot, and the pivot
                // becomes its reciprocal.
                for (j = 0; j < 4; j++)
                {
                    if (j != i)
                        A[j, i] = A[j, i] / (-pivinv);
                }

                for (j = 0; j < 4; j++)
                {
                    hv = A[j, i];
                    for (k = 0; k < 4; k++)
                    {
                        if ((j != i) && (k != i))
                            A[j, k] = A[j, k] + hv * A[i, k];
                    }
                }

                for (k = 0; k < 4; k++)
                {
                    if (k != i)
                        A[i, k] = A[i, k] / pivinv;
                }

                A[i, i] = 1.0f / pivinv;
            }

            // The swaps are undone in reverse order with their roles exchanged, because a row swap
            // of the input is a column swap of the inverse and vice versa. i=3 is skipped: its
            // pivot search covers only [3,3], so ipvt[3] and icol[3] are always 3.
            for (i = 2; i>=0; i--)
            {
                j = icol[i];
                if (j != i)           //row reordering
                {
                    for (k = 0; k < 4; k++)
                    {
                        hv = A[i, k];
                        A[i, k] = -A[j, k];
                        A[j, k] = hv;
                    }
                }

                k = ipvt[i];
                if (k != i)        //collumn reordering
                {
                    for (j = 0; j < 4; j++)
                    {
                        hv = A[j, i];
                        A[j, i] = -A[j, k];
                        A[j, k] = hv;
                    }
                }
            }

            return A;
        }

        public float[] GetOpenGLMatrix()
        {
            float[] Q=new float[16];
            for(int i=0;i<16;i++)
            {
                Q[i]=0;
            }
            for (int j = 0; j < 4; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    // Q[4*j+i] = this[i, j] writes the transpose, which is the column-major order
                    // OpenGL's matrix functions read. Q[15] is then forced to 1 whatever this[3,3]
                    // holds.
                    Q[4*j+i]=(float)this[i,j];
                }
            }
            Q[15] = 1;
            return Q;
        }

        public override string ToString()
        {
            // Prints one parenthesised group per row, starting with row 0; rows 1-3 are prefixed
            // with 'l' and separated by blank lines.
            return "( " + this[0, 0] + " " + this[0, 1] + " " + this[0, 2] + " " + this[0, 3] + " )\n" +
                "\nl( " + this[1, 0] + " " + this[1, 1] + " " + this[1, 2] + " " + this[1, 3] + " )" +
                "\n\nl( " + this[2, 0] + " " + this[2, 1] + " " + this[2, 2] + " " + this[2, 3] + " )" +
                "\n\nl( " + this[3, 0] + " " + this[3, 1] + " " + this[3, 2] + " " + this[3, 3] + " )";
        }
	}

}
