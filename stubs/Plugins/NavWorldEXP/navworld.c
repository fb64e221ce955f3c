/*
 * Stands in for the native grid library "NavWorldEXP" that src/CNavWorld.cs imports
 * (built into libNavWorldEXP.so by Plugins.csproj). Plain C, cdecl, written from its
 * callers (CNavWorld/NavWorldManager, CGround, CRoad, CGameTest).
 *
 * One manager = one town grid of w*h cells, index = y*w + x.
 * Map data and the road string are one ASCII digit per cell, row by row ('0' = nothing;
 * map: other digits = obstacle; roads: other digits = road); reading stops at the first
 * byte that is not a digit, or after w*h bytes.
 * Building footprints: anchor cell = lower-left corner; dir 1 and 3 swap width and height.
 * Road neighbour mask: 1 = road at y-1 (south), 2 = y+1 (north), 4 = x+1 (east), 8 = x-1 (west).
 * The city = the footprint of building id 1 (the main building), else the city cell.
 * Building type 3 is an obstacle (EBuildingType.Obstacle in src/EBuildingType.cs).
 */
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

typedef struct { int x, y; } IVec2;
typedef struct { float x, y; } Vec2;
typedef struct { int x, y, sx, sy; } Rect;
typedef struct { int owner, id, w, h, dir, type; Rect r; } Building;
typedef struct { int id, sidx, eidx, dir; } RoadInfo; /* as src/RoadInfo.cs */

#define TYPE_OBSTACLE 3

typedef struct
{
    int id, w, h, cx, cy, dis, city;
    unsigned char *obs, *road;
    Building *b;
    int nb, cap;
} Nav;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static Nav **g_navs;
static int g_nnav, g_capnav, g_lastId;

/* ---- managers ---- */

void initNavWorld(void) { }

static void freeNav(Nav *n)
{
    free(n->obs);
    free(n->road);
    free(n->b);
    free(n);
}

void destroyNavWorld(void)
{
    pthread_mutex_lock(&g_lock);
    for (int i = 0; i < g_nnav; i++)
        freeNav(g_navs[i]);
    g_nnav = 0;
    pthread_mutex_unlock(&g_lock);
}

void *createNavWorldManager(void)
{
    Nav *n = calloc(1, sizeof(Nav));
    pthread_mutex_lock(&g_lock);
    if (g_nnav == g_capnav)
    {
        g_capnav = g_capnav ? g_capnav * 2 : 8;
        g_navs = realloc(g_navs, g_capnav * sizeof(Nav *));
    }
    n->id = ++g_lastId;
    g_navs[g_nnav++] = n;
    pthread_mutex_unlock(&g_lock);
    return n;
}

/* Frees only a manager this library still holds (the finalizer may come after destroyNavWorld). */
void destroyNavWorldManager(void *p)
{
    pthread_mutex_lock(&g_lock);
    for (int i = 0; i < g_nnav; i++)
        if (g_navs[i] == p)
        {
            freeNav(g_navs[i]);
            g_navs[i] = g_navs[--g_nnav];
            break;
        }
    pthread_mutex_unlock(&g_lock);
}

int getNewManagerId(void) { return g_lastId; }

void *getNavWorldManager(int id)
{
    void *ret = NULL;
    pthread_mutex_lock(&g_lock);
    for (int i = 0; i < g_nnav; i++)
        if (g_navs[i]->id == id)
            ret = g_navs[i];
    pthread_mutex_unlock(&g_lock);
    return ret;
}

/* ---- grid helpers ---- */

static int valid(Nav *n, int idx) { return n && n->w > 0 && idx >= 0 && idx < n->w * n->h; }
static int inb(Nav *n, int x, int y) { return x >= 0 && y >= 0 && x < n->w && y < n->h; }
static int isOpen(Nav *n, int x, int y) { return abs(x - n->cx) <= n->dis && abs(y - n->cy) <= n->dis; }
static int inRect(Rect r, int x, int y) { return x >= r.x && y >= r.y && x < r.x + r.sx && y < r.y + r.sy; }

static Rect foot(Nav *n, int idx, int w, int h, int dir)
{
    Rect r = { idx % n->w, idx / n->w, w, h };
    if (dir == 1 || dir == 3)
    {
        r.sx = h;
        r.sy = w;
    }
    return r;
}

static int rectInside(Nav *n, Rect r)
{
    return r.sx > 0 && r.sy > 0 && inb(n, r.x, r.y) && inb(n, r.x + r.sx - 1, r.y + r.sy - 1);
}

static Building *buildingAt(Nav *n, int x, int y)
{
    for (int i = 0; i < n->nb; i++)
        if (inRect(n->b[i].r, x, y))
            return &n->b[i];
    return NULL;
}

static Building *findBuilding(Nav *n, int owner, int id)
{
    for (int i = 0; i < n->nb; i++)
        if (n->b[i].owner == owner && n->b[i].id == id)
            return &n->b[i];
    return NULL;
}

/* A cell that takes a new road or building: inside, not obstacle, road or building. */
static int freeCell(Nav *n, int x, int y) { return inb(n, x, y) && !n->obs[y * n->w + x] && !n->road[y * n->w + x] && !buildingAt(n, x, y); }

/* Cells of the straight segment s..e (same row or column) into buf; -1 when not straight. */
static int lineCells(Nav *n, int s, int e, int *buf)
{
    if (!valid(n, s) || !valid(n, e))
        return -1;
    int sx = s % n->w, sy = s / n->w, ex = e % n->w, ey = e / n->w;
    if (sx != ex && sy != ey)
        return -1;
    int dx = (ex > sx) - (ex < sx), dy = (ey > sy) - (ey < sy), k = 0;
    for (int x = sx, y = sy;; x += dx, y += dy)
    {
        buf[k++] = y * n->w + x;
        if (x == ex && y == ey)
            break;
    }
    return k;
}

static int *lineBuf(Nav *n) { return malloc(sizeof(int) * (n->w > n->h ? n->w : n->h)); }

static int roadMask(Nav *n, int x, int y)
{
    int m = 0;
    if (inb(n, x, y - 1) && n->road[(y - 1) * n->w + x]) m |= 1;
    if (inb(n, x, y + 1) && n->road[(y + 1) * n->w + x]) m |= 2;
    if (inb(n, x + 1, y) && n->road[y * n->w + x + 1]) m |= 4;
    if (inb(n, x - 1, y) && n->road[y * n->w + x - 1]) m |= 8;
    return m;
}

/* The building's footprint at idx, or the single cell. */
static Rect areaAt(Nav *n, int idx)
{
    Building *b = buildingAt(n, idx % n->w, idx / n->w);
    if (b)
        return b->r;
    Rect r = { idx % n->w, idx / n->w, 1, 1 };
    return r;
}

static int touches(Rect r, int x, int y)
{
    return inRect(r, x, y) || inRect(r, x - 1, y) || inRect(r, x + 1, y) || inRect(r, x, y - 1) || inRect(r, x, y + 1);
}

/* Road cells reached from the roads on or next to src, through 4-connected roads. */
static unsigned char *reachFrom(Nav *n, Rect src)
{
    int cells = n->w * n->h, head = 0, tail = 0;
    unsigned char *seen = calloc(cells, 1);
    int *q = malloc(sizeof(int) * cells);
    for (int i = 0; i < cells; i++)
        if (n->road[i] && touches(src, i % n->w, i / n->w))
        {
            seen[i] = 1;
            q[tail++] = i;
        }
    while (head < tail)
    {
        int c = q[head++], x = c % n->w, y = c / n->w;
        int nx[4] = { x, x, x + 1, x - 1 }, ny[4] = { y - 1, y + 1, y, y };
        for (int k = 0; k < 4; k++)
        {
            int j = ny[k] * n->w + nx[k];
            if (inb(n, nx[k], ny[k]) && n->road[j] && !seen[j])
            {
                seen[j] = 1;
                q[tail++] = j;
            }
        }
    }
    free(q);
    return seen;
}

static int linked(Nav *n, Rect src, Rect dst)
{
    if (src.x == dst.x && src.y == dst.y && src.sx == dst.sx && src.sy == dst.sy)
        return 1;
    unsigned char *seen = reachFrom(n, src);
    int ret = 0;
    for (int i = 0; i < n->w * n->h && !ret; i++)
        ret = seen[i] && touches(dst, i % n->w, i / n->w);
    free(seen);
    return ret;
}

static Rect cityArea(Nav *n)
{
    for (int i = 0; i < n->nb; i++)
        if (n->b[i].id == 1)
            return n->b[i].r;
    return areaAt(n, n->city);
}

/* ---- map ---- */

int init(Nav *n, const unsigned char *data, int maxAgents, int width, int height, int centerX, int centerY, int opendis)
{
    if (!n || width <= 0 || height <= 0)
        return 0;
    int cells = width * height;
    free(n->obs);
    free(n->road);
    n->w = width;
    n->h = height;
    n->cx = centerX;
    n->cy = centerY;
    n->dis = opendis;
    n->city = centerY * width + centerX;
    n->obs = calloc(cells, 1);
    n->road = calloc(cells, 1);
    n->nb = 0;
    for (int i = 0; data && i < cells && data[i] >= '0' && data[i] <= '9'; i++)
        n->obs[i] = data[i] != '0';
    return 1;
}

Vec2 getMeshSize(Nav *n)
{
    Vec2 v = { n ? (float)n->w : 0, n ? (float)n->h : 0 };
    return v;
}

int openArea(Nav *n, int opendis)
{
    if (!n)
        return 0;
    n->dis = opendis;
    return 1;
}

int posChangeToIndex(Nav *n, int x, int y) { return n && inb(n, x, y) ? y * n->w + x : -1; }

IVec2 indexChangeToPos(Nav *n, int idx)
{
    IVec2 p = { -1, -1 };
    if (valid(n, idx))
    {
        p.x = idx % n->w;
        p.y = idx / n->w;
    }
    return p;
}

/* 0 none, 1 obstacle, 2 road, 3 building */
int getGridType(Nav *n, int idx)
{
    if (!valid(n, idx))
        return -1;
    Building *b = buildingAt(n, idx % n->w, idx / n->w);
    if (n->road[idx]) return 2;
    if (b) return b->type == TYPE_OBSTACLE ? 1 : 3;
    return n->obs[idx] ? 1 : 0;
}

/* Per cell: type 0 grid type, 1 open, 2 road, 3 building id, else obstacle. */
void getMeshData(Nav *n, unsigned int *out, int len, int type)
{
    for (int i = 0; n && out && i < len && i < n->w * n->h; i++)
    {
        int x = i % n->w, y = i / n->w;
        Building *b = buildingAt(n, x, y);
        out[i] = type == 0 ? getGridType(n, i) : type == 1 ? isOpen(n, x, y) : type == 2 ? n->road[i]
               : type == 3 ? (b ? b->id : 0) : n->obs[i];
    }
}

int delObs(Nav *n, int pos, int type, int width, int height)
{
    if (!valid(n, pos))
        return 0;
    Rect r = foot(n, pos, width, height, 0);
    int any = 0;
    for (int y = r.y; y < r.y + r.sy; y++)
        for (int x = r.x; x < r.x + r.sx; x++)
            if (inb(n, x, y) && n->obs[y * n->w + x])
            {
                n->obs[y * n->w + x] = 0;
                any = 1;
            }
    return any;
}

/* ---- buildings ---- */

int addBuilding(Nav *n, int ownerid, int buildingid, int posindex, int cellx, int celly, int dir, int type)
{
    if (!valid(n, posindex))
        return 0;
    Building *b = findBuilding(n, ownerid, buildingid);
    if (!b)
    {
        if (n->nb == n->cap)
        {
            n->cap = n->cap ? n->cap * 2 : 16;
            n->b = realloc(n->b, n->cap * sizeof(Building));
        }
        b = &n->b[n->nb++];
    }
    Building nb = { ownerid, buildingid, cellx, celly, dir, type, foot(n, posindex, cellx, celly, dir) };
    *b = nb;
    return 1;
}

int delBuilding(Nav *n, int playerId, int buildingid)
{
    Building *b = n ? findBuilding(n, playerId, buildingid) : NULL;
    if (!b)
        return 0;
    *b = n->b[--n->nb];
    return 1;
}

int moveBuilding(Nav *n, int ownerId, int buildingId, int toPosIndex, int dir)
{
    Building *b = n ? findBuilding(n, ownerId, buildingId) : NULL;
    if (!b || !valid(n, toPosIndex))
        return 0;
    b->dir = dir;
    b->r = foot(n, toPosIndex, b->w, b->h, dir);
    return 1;
}

int getBuildingIdByGrid(Nav *n, int idx)
{
    if (!valid(n, idx))
        return -1;
    Building *b = buildingAt(n, idx % n->w, idx / n->w);
    return b ? b->id : 0;
}

/* The footprint lies in the grid on cells without obstacle, road or another building. */
int checkBuilding(Nav *n, int posindex, int cellx, int celly, int dir, int buildingId)
{
    if (!valid(n, posindex))
        return 0;
    Rect r = foot(n, posindex, cellx, celly, dir);
    if (!rectInside(n, r))
        return 0;
    for (int y = r.y; y < r.y + r.sy; y++)
        for (int x = r.x; x < r.x + r.sx; x++)
        {
            Building *b = buildingAt(n, x, y);
            if (n->obs[y * n->w + x] || n->road[y * n->w + x] || (b && b->id != buildingId))
                return 0;
        }
    return 1;
}

/* The footprint lies in the grid and inside the open square around the centre. */
int checkOpenArea(Nav *n, int posIndex, int width, int height, int dir)
{
    if (!valid(n, posIndex))
        return 0;
    Rect r = foot(n, posIndex, width, height, dir);
    if (!rectInside(n, r))
        return 0;
    return isOpen(n, r.x, r.y) && isOpen(n, r.x + r.sx - 1, r.y + r.sy - 1);
}

/* ---- roads ---- */

int initRoadsNew(Nav *n, const unsigned char *data)
{
    if (!n || n->w <= 0)
        return -1;
    int cells = n->w * n->h, count = 0;
    memset(n->road, 0, cells);
    for (int i = 0; data && i < cells && data[i] >= '0' && data[i] <= '9'; i++)
        if (data[i] != '0')
        {
            n->road[i] = 1;
            count++;
        }
    return count;
}

/* Number of cells of the straight segment when every one is open and free, else 0. */
int checkRoad(Nav *n, int sidx, int eidx)
{
    if (!valid(n, sidx))
        return 0;
    int *buf = lineBuf(n), k = lineCells(n, sidx, eidx, buf);
    for (int i = 0; i < k; i++)
    {
        int x = buf[i] % n->w, y = buf[i] / n->w;
        if (!isOpen(n, x, y) || !freeCell(n, x, y))
            k = 0;
    }
    free(buf);
    return k < 0 ? 0 : k;
}

int getIncludeGrids(Nav *n, int sidx, int eidx, int *grids)
{
    if (!valid(n, sidx) || !grids)
        return -1;
    return lineCells(n, sidx, eidx, grids);
}

/* Lays road on the free cells of the segment; writes them to gridlst and returns how many. */
int addRoadNewClient(Nav *n, int ownerid, int sidx, int eidx, int *gridlst)
{
    if (!valid(n, sidx))
        return 0;
    int *buf = lineBuf(n), k = lineCells(n, sidx, eidx, buf), added = 0;
    for (int i = 0; i < k; i++)
        if (freeCell(n, buf[i] % n->w, buf[i] / n->w))
        {
            n->road[buf[i]] = 1;
            if (gridlst)
                gridlst[added] = buf[i];
            added++;
        }
    free(buf);
    return added;
}

/* As addRoadNewClient; roads[0] gets the segment when any cell was laid. */
int addRoad(Nav *n, int ownerid, int id, int sidx, int eidx, int dir, RoadInfo *roads)
{
    int k = addRoadNewClient(n, ownerid, sidx, eidx, NULL);
    if (k > 0 && roads)
    {
        RoadInfo r = { id, sidx, eidx, dir };
        roads[0] = r;
    }
    return k;
}

/* The road piece at gridIndex is what a delete removes: writes it and returns 1, else 0. */
int checkDelRoad(Nav *n, int gridIndex, int *result)
{
    if (!valid(n, gridIndex) || !n->road[gridIndex])
        return 0;
    if (result)
        result[0] = gridIndex;
    return 1;
}

int delRoadNewClient(Nav *n, int gridIndex, int *delIds)
{
    int k = checkDelRoad(n, gridIndex, delIds);
    if (k)
        n->road[gridIndex] = 0;
    return k;
}

/* As delRoadNewClient; roads[0] gets the removed piece. */
int clientDelRoad(Nav *n, int index, RoadInfo *roads, int *roadIds)
{
    int k = delRoadNewClient(n, index, roadIds);
    if (k && roads)
    {
        RoadInfo r = { 0, index, index, 0 };
        roads[0] = r;
    }
    return k;
}

int serverDelRoad(Nav *n, int index, RoadInfo *roads) { return clientDelRoad(n, index, roads, NULL); }

int getRoadDataNew(Nav *n, int *datas)
{
    if (!n || n->w <= 0)
        return -1;
    int count = 0;
    for (int i = 0; i < n->w * n->h; i++)
    {
        if (datas)
            datas[i] = n->road[i];
        count += n->road[i];
    }
    return count;
}

/* Per cell: 0 no road, else the neighbour mask; 100 (keep the model) for a road alone. */
int getRoadTypeDataNew(Nav *n, int *typelst)
{
    if (!n || n->w <= 0 || !typelst)
        return -1;
    int count = 0;
    for (int i = 0; i < n->w * n->h; i++)
    {
        typelst[i] = 0;
        if (n->road[i])
        {
            int m = roadMask(n, i % n->w, i / n->w);
            typelst[i] = m ? m : 100;
            count++;
        }
    }
    return count;
}

/* ---- connectivity ---- */

/* The building (or road) at sIndex is linked by road to the city (main building). */
int isRoadConnectCity(Nav *n, int sIndex)
{
    if (!valid(n, sIndex))
        return 0;
    return linked(n, cityArea(n), areaAt(n, sIndex));
}

int IsRoadConnect(Nav *n, int sIndex, int eIndex)
{
    if (!valid(n, sIndex) || !valid(n, eIndex))
        return 0;
    return linked(n, areaAt(n, sIndex), areaAt(n, eIndex));
}

/* Makes gridIndex the city cell (used when there is no main building) and lists the ids of
   the buildings linked to the city into buildList. */
int resetConnectCityFlag(Nav *n, int gridIndex, int *buildList, int len)
{
    if (!valid(n, gridIndex))
        return 0;
    n->city = gridIndex;
    int k = 0;
    for (int i = 0; i < n->nb && buildList && k < len; i++)
        if (linked(n, cityArea(n), n->b[i].r))
            buildList[k++] = n->b[i].id;
    for (; buildList && k < len; k++)
        buildList[k] = 0;
    return 1;
}
