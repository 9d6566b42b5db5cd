using System;
using System.Collections.Generic;

namespace Welnevik
{
    /// <summary>
    /// Sliding-tile board. Tile values are stored column-first as [x, y]; value 0 is the gap, and
    /// the board counts as solved when values run 0,1,2... row by row with the gap top-left.
    /// </summary>
    internal class ShuffelPicture
    {
        private int[,] _playingfield; // up to 10 x 10
        private struct Pos
        {
           public int X;
           public int Y;
        }
        /// <summary>
        /// The board's own size, for its bounds checks and loops.
        /// </summary>
        private int _max = 3;
        private bool _finished = false;
        private Pos _currentPos = new Pos();
        /// <summary>
        /// Each entry is a gap position before a swap; popping it in MoveBack reverses that swap.
        /// </summary>
        private Stack<Pos> _history = new Stack<Pos>();

        /// <summary>
        /// Builds a solved board of max x max with the gap at (0,0). Example, max 3: row y=0 holds
        /// 0,1,2 and row y=2 holds 6,7,8.
        /// </summary>
        public ShuffelPicture( int max)
        {
            int val = 0;
            _max = max;
            _playingfield = new int[ _max, _max];
            _currentPos = new Pos();
            _currentPos.X = 0;
            _currentPos.Y = 0;
            for( int y = 0; y < _max; y ++)
            {
                for( int x = 0; x < _max; x ++)
                {
                    _playingfield[ x, y] = val++;
                }
            }
        }

        #region Public Procedures

        /// <summary>
        /// Get value
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int GetValue( int x, int y)
        {
            // Returns -1 for cells off the board, so the neighbour checks in TryMove can probe
            // past the edges without an index exception.
            if( x < 0 || x >= _max || y < 0 || y >= _max) return -1;
            
            return _playingfield[ x, y];
        }

        /// <summary>
        /// Try to move 
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool TryMove( int x, int y)
        {
            bool ret = false;
            // Only upper bounds are checked here; a negative x or y reaches the array and throws
            // IndexOutOfRangeException.
            if( x >= _max || y >= _max) return ret;
            // Clicking the gap itself is never a move, even though its neighbours are not 0.
            if( _playingfield[ x,y] != 0)
            {
                // A tile may move only when the gap is directly left, right, above or below it;
                // diagonals do not count.
                if( GetValue( x-1, y) == 0) ret = true;
                if( GetValue( x+1, y) == 0) ret = true;
                if( GetValue( x, y-1) == 0) ret = true;
                if( GetValue( x, y+1) == 0) ret = true;
            }
            if( ret)
            {
                Swap( x, y);
                // Solved state is recomputed only after a real move, so IsFinished keeps its old
                // value after a rejected click.
                _finished = CheckFinished();
            }
            return ret;
        }
        /// <summary>
        /// Try to swap
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void Swap( int x, int y)
        {
            // The caller must pass a cell next to the gap; the tile there moves into the gap and
            // that cell becomes the new gap.
            _playingfield[ _currentPos.X, _currentPos.Y] = _playingfield[ x, y];
            _playingfield[ x, y] = 0;
            // The old gap position is pushed before _currentPos is overwritten, so MoveBack can
            // restore it.
            _history.Push( _currentPos);
           
            _currentPos = new Pos();
            _currentPos.X = x;
            _currentPos.Y = y;
        }

        /// <summary>
        /// Go a steep back
        /// </summary>
        public void MoveBack()
        {
            // Undo swaps the gap back to its previous position and checks the board again. With an
            // empty history the board is at its starting layout, so it is marked finished.
            if( _history.Count > 0)
            {
                Pos pos = _history.Pop();
                Pos last = _currentPos;
                // Moves the tile at the old gap position back into the current gap, then the old
                // position becomes the gap again.
                _playingfield[ last.X, last.Y] = _playingfield[ pos.X, pos.Y];
                _playingfield[ pos.X, pos.Y] = 0;
            
                _currentPos = pos;
                _finished = CheckFinished();
            }
            else _finished = true;
        }

        /// <summary>
        /// Do a riffle
        /// </summary>
        public void Riffle( int steps)
        {
            Random random = new Random();
            int dir = 0;
            bool ok = false;
            for( int i = 0; i < steps; i ++)
            {
                // Draws directions until one stays on the board; at a corner only two of the four
                // directions are accepted.
                do
                {
                    dir = random.Next( 4);
                    ok = false;
                    Pos newPos = new Pos();
                    newPos.X = _currentPos.X;
                    newPos.Y = _currentPos.Y;
                    switch( dir)
                    {
                        case 0: // left
                            if( _currentPos.X > 0)
                            {
                                ok = true;
                                newPos.X --;
                            }
                            break;
                        case 1: // right
                            if( _currentPos.X < _max-1)
                            {
                                ok = true;
                                newPos.X ++;
                            }
                            break;
                        case 2: // up
                            if( _currentPos.Y > 0)
                            {
                                ok = true;
                                newPos.Y --;
                            }
                            break;
                        case 3: // down
                            if( _currentPos.Y < _max-1)
                            {
                                ok = true;
                                newPos.Y ++;
                            }
                            break;
                    }
                    if( ok) Swap( newPos.X, newPos.Y);
                } while( !ok);
            }
            _finished = CheckFinished();
        }
        #endregion

        #region Properties
        public bool IsFinished 
        { 
            get
            {
                return _finished;
            }
        }
        #endregion

        #region Helper procedures
       
        /// <summary>
        /// Check the picture and the numbers
        /// </summary>
        /// <returns></returns>
        private bool CheckFinished()
        {
            bool ret = true;

            int val = 0;
            for( int j = 0; j < _max; j ++)                                 // klonken de kolommen door 
            {
                for( int i = 0; i < _max; i ++)                             // klonken de rijen door
                {
                    if( _playingfield[ i, j] != val++) ret = false;         // check de kolom / rij cell met huidige val == volgende getal
                }
            }
            return( ret);
        }
        #endregion
    }
}
