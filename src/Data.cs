/*
 * Small data holders: Bool3 carries three flags, CC pairs a ChunkRsc with a Diff that defaults to
 * Easy, and CL groups an array of CC with a milestone flag.
 */
using System;

[Serializable]
public struct Bool3 {
  public bool X, Y, Z;

  public Bool3(bool x, bool y, bool z) {
    X = x;
    Y = y;
    Z = z;
  }
}

public class CC {
  public CC(ChunkRsc rsc, Diff dif = Diff.Easy) {
    Rsc = rsc;
    Dif = dif;
  }
  public ChunkRsc Rsc { get; private set; }
  public Diff Dif { get; private set; }
}

public class CL {
  public CL(bool milestone, CC[] chunks) {
    Milestone = milestone;
    Chunks = chunks;
  }
  public bool Milestone { get; private set; }
  public CC[] Chunks { get; private set; }
}
