// Stand-in for the NX Open API (not NX): the layer states of a part. Layers are 1..256; exactly
// one is the work layer (layer 1 at first), the others are Selectable unless set Hidden. Giving a
// layer the WorkLayer state makes the old work layer Selectable; the work layer itself cannot be
// given another state.
using System.Collections.Generic;

namespace NXOpen.Layer
{
    public enum State
    {
        WorkLayer,
        Selectable,
        Hidden
    }

    public class LayerManager
    {
        private readonly Part _part;
        private readonly Dictionary<int, State> _states = new Dictionary<int, State>();
        private int _workLayer = 1;

        internal LayerManager(Part part)
        {
            _part = part;
        }

        public int WorkLayer
        {
            get { return _workLayer; }
            set { SetState(value, State.WorkLayer); }
        }

        public State GetState(int layer)
        {
            Model.CheckLayer(layer);
            if (layer == _workLayer)
                return State.WorkLayer;
            State state;
            return _states.TryGetValue(layer, out state) ? state : State.Selectable;
        }

        public void SetState(int layer, State state)
        {
            Model.CheckLayer(layer);
            if (state == State.WorkLayer)
            {
                _states.Remove(layer);
                _workLayer = layer;
            }
            else if (layer == _workLayer)
                throw new NXException("Layer " + layer + " is the work layer");
            else if (state == State.Selectable)
                _states.Remove(layer);
            else
                _states[layer] = state;
        }

        /// <summary>
        /// Live displayable objects of the part on the layer.
        /// </summary>
        public NXObject[] GetAllObjectsOnLayer(int layer)
        {
            Model.CheckLayer(layer);
            List<NXObject> found = new List<NXObject>();
            foreach (NXObject obj in _part.Objects)
            {
                if (obj.Displayable && obj.Status == Model.AliveStatus && obj.LayerNumber == layer)
                    found.Add(obj);
            }
            return found.ToArray();
        }
    }
}
