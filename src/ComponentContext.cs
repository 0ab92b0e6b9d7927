/*
 * Pairs a model with one of its components; both properties are set once by the constructor and
 * only read afterward. The backing fields are hidden from the debugger so it shows the properties
 * instead.
 */
using System.Diagnostics;
using Model = Tekla.Structures.Model;

internal class ComponentContext {
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private Model.Component component;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private Model.Model model;

  internal ComponentContext(Model.Model model, Model.Component component) {
    this.Model = model;
    this.Component = component;
  }

  internal Model.Component Component {
    get => this.component;
    private set => this.component = value;
  }

  internal Model.Model Model {
    get => this.model;
    private set => this.model = value;
  }
}
